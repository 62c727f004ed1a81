// Generated half of the shared debug screen view model (uFrame MVVM); it adds no properties or commands of its own.
namespace Welravia
{
    public class BaseDebugUIViewModelBase : BaseUIViewModel
    {
        public BaseDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
