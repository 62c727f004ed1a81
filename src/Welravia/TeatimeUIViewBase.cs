/*
 * Generated view base of TeatimeUI.
 */

namespace Welravia
{
    public class TeatimeUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }
    }
}
