/*
 * Generated view base of PromotionUI.
 */

namespace Welravia
{
    public class PromotionUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(PromotionUIViewModel); }
        }

        public PromotionUIViewModel PromotionUI
        {
            get { return (PromotionUIViewModel)ViewModelObject; }
        }
    }
}
