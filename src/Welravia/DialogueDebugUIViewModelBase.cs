// Generated half of the dialogue debug screen view model (uFrame MVVM); it adds no properties or commands of its own.
namespace Welravia
{
    public class DialogueDebugUIViewModelBase : BaseDebugUIViewModel
    {
        public DialogueDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
