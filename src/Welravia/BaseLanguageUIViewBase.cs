/*
 * Generated view base of BaseLanguageUI.
 */

namespace Welravia
{
    public class BaseLanguageUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseLanguageUIViewModel); }
        }

        public BaseLanguageUIViewModel BaseLanguageUI
        {
            get { return (BaseLanguageUIViewModel)ViewModelObject; }
        }
    }
}
