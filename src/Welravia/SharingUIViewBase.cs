/*
 * Generated view base of SharingUI.
 */

namespace Welravia
{
    public class SharingUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(SharingUIViewModel); }
        }

        public SharingUIViewModel SharingUI
        {
            get { return (SharingUIViewModel)ViewModelObject; }
        }
    }
}
