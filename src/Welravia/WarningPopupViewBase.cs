/*
 * Generated view base of the intro's WarningPopup; it shows the intro root's view model.
 */

namespace Welravia
{
    public class WarningPopupViewBase : BasePopupUIView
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
