/*
 * Generated view model of BasketUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class BasketUIViewModelBase : BasePopupUIViewModel
    {
        public BasketUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class BasketUIViewModel : BasketUIViewModelBase
    {
        public BasketUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
