// Generated half of the sequence console debug screen view model (uFrame MVVM); it adds no properties or commands of its own.
namespace Welravia
{
    public class SequenceConsoleDebugUIViewModelBase : BaseDebugUIViewModel
    {
        public SequenceConsoleDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
