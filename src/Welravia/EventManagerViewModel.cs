/*
 * Completes the event manager view model by making IsOnEvent true exactly when CurEventInfo holds
 * a non-null event.
 */
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;

namespace Welravia
{
    public class EventManagerViewModel : EventManagerViewModelBase
    {
        public EventManagerViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
        
        public override bool ComputeIsOnEvent()
        {
            return CurEventInfo != null;
        }
    }
}
