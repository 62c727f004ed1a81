/*
 * Concrete NPC view model that forwards its event aggregator to the base class.
 */
namespace Welravia
{
    public partial class NPCViewModel : NPCViewModelBase
    {
        
        public NPCViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    }
}
