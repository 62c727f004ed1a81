/*
 * Generated view base of the credit screen.
 */

namespace Welravia
{
    public class CreditScreenViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }

        public BaseUIViewModel CreditScreen
        {
            get { return (BaseUIViewModel)ViewModelObject; }
        }
    }
}
