/*
 * Generated view model of BaseModalPopupUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class BaseModalPopupUIViewModelBase : BasePopupUIViewModel
    {
        public BaseModalPopupUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class BaseModalPopupUIViewModel : BaseModalPopupUIViewModelBase
    {
        public BaseModalPopupUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
