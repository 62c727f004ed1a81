/*
 * Generated view base of StoryReviewUI.
 */

namespace Welravia
{
    public class StoryReviewUIViewBase : BaseStoryReviewUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(StoryReviewUIViewModel); }
        }

        public StoryReviewUIViewModel StoryReviewUI
        {
            get { return (StoryReviewUIViewModel)ViewModelObject; }
        }
    }
}
