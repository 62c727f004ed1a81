/*
 * Generated view base of the SNS reward popup.
 */

namespace Welravia
{
    public class SNSRewardPopupUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BasePopupUIViewModel); }
        }
    }
}
