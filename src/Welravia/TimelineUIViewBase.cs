/*
 * Generated view base of TimelineUI.
 */

namespace Welravia
{
    public class TimelineUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(TimelineUIViewModel); }
        }

        public TimelineUIViewModel TimelineUI
        {
            get { return (TimelineUIViewModel)ViewModelObject; }
        }
    }
}
