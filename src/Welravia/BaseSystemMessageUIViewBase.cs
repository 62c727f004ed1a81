/*
 * Generated view base of BaseSystemMessageUI.
 */

namespace Welravia
{
    public class BaseSystemMessageUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseSystemMessageUIViewModel); }
        }

        public BaseSystemMessageUIViewModel BaseSystemMessageUI
        {
            get { return (BaseSystemMessageUIViewModel)ViewModelObject; }
        }
    }
}
