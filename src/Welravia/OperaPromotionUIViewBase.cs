/*
 * Generated view base of OperaPromotionUI.
 */

namespace Welravia
{
    public class OperaPromotionUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(OperaPromotionUIViewModel); }
        }

        public OperaPromotionUIViewModel OperaPromotionUI
        {
            get { return (OperaPromotionUIViewModel)ViewModelObject; }
        }
    }
}
