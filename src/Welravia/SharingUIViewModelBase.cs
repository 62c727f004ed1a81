/*
 * Generated base of SharingUIViewModel; it adds nothing to BaseUI.
 */

namespace Welravia
{
    public class SharingUIViewModelBase : BaseUIViewModel
    {
        public SharingUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
