/*
 * Generated view model of BaseSystemMessageUI; it adds nothing to BaseUI.
 */

namespace Welravia
{
    public class BaseSystemMessageUIViewModelBase : BaseUIViewModel
    {
        public BaseSystemMessageUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class BaseSystemMessageUIViewModel : BaseSystemMessageUIViewModelBase
    {
        public BaseSystemMessageUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
