/*
 * Generated view model of GameMessageUI; all its members come from BaseGameMessageUI.
 */

namespace Welravia
{
    public class GameMessageUIViewModelBase : BaseGameMessageUIViewModel
    {
        public GameMessageUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class GameMessageUIViewModel : GameMessageUIViewModelBase
    {
        public GameMessageUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
