/*
 * View model for the options panel, passing the event aggregator to its base constructor.
 */
using UnityEngine;
using Welravia;
using uFrame.Kernel;

namespace Welravia
{
    public class OptionUIViewModel : OptionUIViewModelBase
    {
        public OptionUIViewModel(IEventAggregator aggregator) : base(aggregator) {

        }
    }
}
