/*
 * View model for the ending screen; it only forwards the event aggregator to its base.
 */
using Invert.uFrame.MVVM;
using uFrame.Kernel;

namespace Welravia
{
    public class EndingViewModel : EndingViewModelBase
    {
        public EndingViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
} 
