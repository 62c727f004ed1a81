// The convenience debug screen view model and its generated base (uFrame MVVM); neither adds properties or commands.
namespace Welravia
{
    public class ConvenienceDebugUIViewModelBase : BaseConvenienceDebugUIViewModel
    {
        public ConvenienceDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class ConvenienceDebugUIViewModel : ConvenienceDebugUIViewModelBase
    {
        public ConvenienceDebugUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
