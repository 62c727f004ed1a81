/*
 * Concrete EventTile view model that passes its event aggregator straight to the base constructor.
 */
namespace Welravia
{
    public partial class EventTileViewModel : EventTileViewModelBase
    {
        
        public EventTileViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    }
}
