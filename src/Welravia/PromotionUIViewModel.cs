/*
 * Generated view model of PromotionUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class PromotionUIViewModelBase : BasePopupUIViewModel
    {
        public PromotionUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class PromotionUIViewModel : PromotionUIViewModelBase
    {
        public PromotionUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
