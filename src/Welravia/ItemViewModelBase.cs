/*
 * Generated base of the item's view model; everything comes from BaseItemViewModel.
 */
namespace Welravia
{
    public class ItemViewModelBase : BaseItemViewModel
    {
        public ItemViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
