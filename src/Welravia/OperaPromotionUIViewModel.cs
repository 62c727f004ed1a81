/*
 * View model for the promotion popup; it only passes the event aggregator to its base.
 */
using UnityEngine;
using Welravia;
using uFrame.Kernel;

namespace Welravia
{
    public class OperaPromotionUIViewModel : OperaPromotionUIViewModelBase
    {
        public OperaPromotionUIViewModel(IEventAggregator aggregator) : base(aggregator) {

        }
    }
}
