/*
 * View model for the share button, passing the event aggregator to its base constructor.
 */
using UnityEngine;
using Welravia;
using uFrame.Kernel;

namespace Welravia
{
    public class SharingUIViewModel : SharingUIViewModelBase
    {
        public SharingUIViewModel(IEventAggregator aggregator) : base(aggregator) {

        }
    }
}
