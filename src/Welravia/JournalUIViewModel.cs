/*
 * Generated view model of JournalUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class JournalUIViewModelBase : BasePopupUIViewModel
    {
        public JournalUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class JournalUIViewModel : JournalUIViewModelBase
    {
        public JournalUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
