/*
 * Generated base of OptionUIViewModel; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class OptionUIViewModelBase : BasePopupUIViewModel
    {
        public OptionUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
