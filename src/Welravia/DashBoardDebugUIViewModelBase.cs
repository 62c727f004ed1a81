// Generated half of the dashboard debug screen view model (uFrame MVVM); it adds no properties or commands of its own.
namespace Welravia
{
    public class DashBoardDebugUIViewModelBase : BaseDebugUIViewModel
    {
        public DashBoardDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
