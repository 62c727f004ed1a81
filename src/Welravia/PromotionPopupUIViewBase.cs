/*
 * Generated view base of PromotionPopupUI.
 */

namespace Welravia
{
    public class PromotionPopupUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(PromotionPopupUIViewModel); }
        }

        public PromotionPopupUIViewModel PromotionPopupUI
        {
            get { return (PromotionPopupUIViewModel)ViewModelObject; }
        }
    }
}
