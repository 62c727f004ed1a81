/*
 * View model for the level manager; it only forwards the aggregator to its base.
 */
using uFrame.Kernel;

namespace Welravia
{
    public class LevelManagerViewModel : LevelManagerViewModelBase
    {
        public LevelManagerViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
} 
