/*
 * Generated view model of BuffUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class BuffUIViewModelBase : BasePopupUIViewModel
    {
        public BuffUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class BuffUIViewModel : BuffUIViewModelBase
    {
        public BuffUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
