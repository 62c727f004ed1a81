/*
 * View model with no members of its own; its constructor passes the event aggregator straight to
 * PromotionPopupUIViewModelBase.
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
    public class PromotionPopupUIViewModel : PromotionPopupUIViewModelBase
    {
        public PromotionPopupUIViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }

    }

}
