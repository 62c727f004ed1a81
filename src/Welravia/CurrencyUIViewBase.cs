/*
 * Generated view base of CurrencyUI.
 */

namespace Welravia
{
    public class CurrencyUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(CurrencyUIViewModel); }
        }

        public CurrencyUIViewModel CurrencyUI
        {
            get { return (CurrencyUIViewModel)ViewModelObject; }
        }
    }
}
