// Generated half of the data debug screen view model (uFrame MVVM); it adds no properties or commands of its own.
namespace Welravia
{
    public class DataDebugUIViewModelBase : BaseDebugUIViewModel
    {
        public DataDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
