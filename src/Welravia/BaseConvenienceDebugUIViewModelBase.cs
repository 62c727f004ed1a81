// Generated half of the convenience debug screen view model (uFrame MVVM); it adds no properties or commands of its own.
namespace Welravia
{
    public class BaseConvenienceDebugUIViewModelBase : BaseDebugUIViewModel
    {
        public BaseConvenienceDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
