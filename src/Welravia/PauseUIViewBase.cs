/*
 * Generated view base of PauseUI.
 */

namespace Welravia
{
    public class PauseUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(PauseUIViewModel); }
        }

        public PauseUIViewModel PauseUI
        {
            get { return (PauseUIViewModel)ViewModelObject; }
        }
    }
}
