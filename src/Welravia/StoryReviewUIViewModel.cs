/*
 * Generated view model of StoryReviewUI; it adds nothing to BaseStoryReviewUI.
 */

namespace Welravia
{
    public class StoryReviewUIViewModelBase : BaseStoryReviewUIViewModel
    {
        public StoryReviewUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class StoryReviewUIViewModel : StoryReviewUIViewModelBase
    {
        public StoryReviewUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
