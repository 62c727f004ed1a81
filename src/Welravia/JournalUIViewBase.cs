/*
 * Generated view base of JournalUI.
 */

namespace Welravia
{
    public class JournalUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(JournalUIViewModel); }
        }

        public JournalUIViewModel JournalUI
        {
            get { return (JournalUIViewModel)ViewModelObject; }
        }
    }
}
