/*
 * Generated view base of PromotionHUD.
 */

namespace Welravia
{
    public class PromotionHUDViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }
    }
}
