/*
 * Concrete view model that adds no members; its constructor only forwards the event aggregator to
 * CrownEventPopupUIViewModelBase.
 */
using uFrame.MVVM.ViewModels;
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.Serialization;
using uFrame.Attributes;

namespace Welravia
{
    public class CrownEventPopupUIViewModel : CrownEventPopupUIViewModelBase
    {
        public CrownEventPopupUIViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

}
