/*
 * Generated view base of PackagePopup.
 */

namespace Welravia
{
    public class PackagePopupViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }
    }
}
