/*
 * Concrete view model deriving from FieldCamControlViewModelBase, adding nothing beyond passing
 * the aggregator to its constructor.
 */
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;

namespace Welravia
{
    public class FieldCamControlViewModel : FieldCamControlViewModelBase
    {
        public FieldCamControlViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

}
