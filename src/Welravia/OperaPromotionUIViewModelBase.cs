/*
 * Generated base of OperaPromotionUIViewModel; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class OperaPromotionUIViewModelBase : BasePopupUIViewModel
    {
        public OperaPromotionUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
