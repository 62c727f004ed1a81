/*
 * Generated view base of BaseModalPopupUI.
 */

namespace Welravia
{
    public class BaseModalPopupUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseModalPopupUIViewModel); }
        }

        public BaseModalPopupUIViewModel BaseModalPopupUI
        {
            get { return (BaseModalPopupUIViewModel)ViewModelObject; }
        }
    }
}
