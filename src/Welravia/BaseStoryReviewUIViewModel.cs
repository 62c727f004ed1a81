/*
 * Generated view model of BaseStoryReviewUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class BaseStoryReviewUIViewModelBase : BasePopupUIViewModel
    {
        public BaseStoryReviewUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class BaseStoryReviewUIViewModel : BaseStoryReviewUIViewModelBase
    {
        public BaseStoryReviewUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
