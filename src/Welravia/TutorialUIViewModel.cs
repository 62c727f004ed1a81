/*
 * Generated view model of TutorialUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class TutorialUIViewModelBase : BasePopupUIViewModel
    {
        public TutorialUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class TutorialUIViewModel : TutorialUIViewModelBase
    {
        public TutorialUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
