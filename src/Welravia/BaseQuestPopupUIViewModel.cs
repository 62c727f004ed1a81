/*
 * Generated view model of BaseQuestPopupUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class BaseQuestPopupUIViewModelBase : BasePopupUIViewModel
    {
        public BaseQuestPopupUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class BaseQuestPopupUIViewModel : BaseQuestPopupUIViewModelBase
    {
        public BaseQuestPopupUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
