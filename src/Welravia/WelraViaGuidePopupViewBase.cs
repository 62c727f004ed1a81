/*
 * Generated view base of the intro's WelraViaGuidePopup; it shows the intro root's view model.
 */

namespace Welravia
{
    public class WelraViaGuidePopupViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(IntroRootViewModel); }
        }

        public IntroRootViewModel IntroRoot
        {
            get { return (IntroRootViewModel)ViewModelObject; }
        }
    }
}
