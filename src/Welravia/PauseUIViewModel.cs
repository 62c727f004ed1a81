/*
 * Generated view model of PauseUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class PauseUIViewModelBase : BasePopupUIViewModel
    {
        public PauseUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class PauseUIViewModel : PauseUIViewModelBase
    {
        public PauseUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
