/*
 * Generated view base of BaseQuestPopupUI.
 */

namespace Welravia
{
    public class BaseQuestPopupUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseQuestPopupUIViewModel); }
        }

        public BaseQuestPopupUIViewModel BaseQuestPopupUI
        {
            get { return (BaseQuestPopupUIViewModel)ViewModelObject; }
        }
    }
}
