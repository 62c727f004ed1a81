/*
 * Generated view base of CrownEventPopupUI.
 */

namespace Welravia
{
    public class CrownEventPopupUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(CrownEventPopupUIViewModel); }
        }
    }
}
