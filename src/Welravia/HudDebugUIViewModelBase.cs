// Generated half of the HUD debug screen view model (uFrame MVVM); it adds no properties or commands of its own.
namespace Welravia
{
    public class HudDebugUIViewModelBase : BaseDebugUIViewModel
    {
        public HudDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
