// Generated half of the level selection debug screen view model (uFrame MVVM); it adds no properties or commands of its own.
namespace Welravia
{
    public class LevelSelectionDebugUIViewModelBase : BaseDebugUIViewModel
    {
        public LevelSelectionDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
