/*
 * Generated view model of IAPShopUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class IAPShopUIViewModelBase : BasePopupUIViewModel
    {
        public IAPShopUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class IAPShopUIViewModel : IAPShopUIViewModelBase
    {
        public IAPShopUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
