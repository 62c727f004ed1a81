/*
 * View model for the experiment journal scene root; it only forwards the event aggregator to its
 * base.
 */
using uFrame.Kernel;

namespace Welravia
{
    public class ExperimentJournalSceneRootViewModel : ExperimentJournalSceneRootViewModelBase
    {
        public ExperimentJournalSceneRootViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
} 
