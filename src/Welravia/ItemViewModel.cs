/*
 * Concrete Item view model that forwards its event aggregator to the base class.
 */
namespace Welravia
{
    public partial class ItemViewModel : ItemViewModelBase
    {
        
        public ItemViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    }
}
