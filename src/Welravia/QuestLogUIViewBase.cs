/*
 * Generated view base of QuestLogUI.
 */

namespace Welravia
{
    public class QuestLogUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }
    }
}
