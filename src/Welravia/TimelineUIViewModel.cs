/*
 * Generated view model of TimelineUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class TimelineUIViewModelBase : BasePopupUIViewModel
    {
        public TimelineUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class TimelineUIViewModel : TimelineUIViewModelBase
    {
        public TimelineUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
