/*
 * View model for the loading scene root; it only forwards the aggregator to its base.
 */
using uFrame.Kernel;

namespace Welravia
{
    public class LoadingSceneRootViewModel : LoadingSceneRootViewModelBase
    {
        public LoadingSceneRootViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
} 
