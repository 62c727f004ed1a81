/*
 * Generated view base of the intro's GDPRPopup; it shows the intro root's view model.
 */

namespace Welravia
{
    public class GDPRPopupViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(IntroRootViewModel); }
        }
    }
}
