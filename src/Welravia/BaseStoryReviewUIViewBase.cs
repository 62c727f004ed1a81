/*
 * Generated view base of BaseStoryReviewUI.
 */

namespace Welravia
{
    public class BaseStoryReviewUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseStoryReviewUIViewModel); }
        }

        public BaseStoryReviewUIViewModel BaseStoryReviewUI
        {
            get { return (BaseStoryReviewUIViewModel)ViewModelObject; }
        }
    }
}
