/*
 * Generated view model of BaseLanguageUI; it adds nothing to BasePopupUI.
 */

namespace Welravia
{
    public class BaseLanguageUIViewModelBase : BasePopupUIViewModel
    {
        public BaseLanguageUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class BaseLanguageUIViewModel : BaseLanguageUIViewModelBase
    {
        public BaseLanguageUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
