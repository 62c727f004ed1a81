/*
 * Generated view base of HintUI.
 */

namespace Welravia
{
    public class HintUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }
    }
}
