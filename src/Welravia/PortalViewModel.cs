/*
 * Concrete Portal view model that forwards its event aggregator to the base constructor.
 */
namespace Welravia
{
    public partial class PortalViewModel : PortalViewModelBase
    {
        
        public PortalViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    }
}
