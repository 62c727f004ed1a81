/*
 * Generated view base of CrownEventHUD.
 */

namespace Welravia
{
    public class CrownEventHUDViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }
    }
}
