/*
 * Concrete Player view model that forwards its event aggregator to the base constructor.
 */
namespace Welravia
{
    public partial class PlayerViewModel : PlayerViewModelBase
    {
        
        public PlayerViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    }
}
