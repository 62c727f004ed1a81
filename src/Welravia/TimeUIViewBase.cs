/*
 * Generated view base of TimeUI.
 */

namespace Welravia
{
    public class TimeUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }
    }
}
