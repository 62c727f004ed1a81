/*
 * Generated view model of CurrencyUI; it adds nothing to BaseUI.
 */

namespace Welravia
{
    public class CurrencyUIViewModelBase : BaseUIViewModel
    {
        public CurrencyUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class CurrencyUIViewModel : CurrencyUIViewModelBase
    {
        public CurrencyUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
