/*
 * Generated view base of OptionUI.
 */

namespace Welravia
{
    public class OptionUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(OptionUIViewModel); }
        }

        public OptionUIViewModel OptionUI
        {
            get { return (OptionUIViewModel)ViewModelObject; }
        }
    }
}
