/*
 * Generated base of the event tile's view model; everything comes from BaseEventTileViewModel.
 */
namespace Welravia
{
    public class EventTileViewModelBase : BaseEventTileViewModel
    {
        public EventTileViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
