// The shared minigame frame view model and its generated base (uFrame MVVM); neither adds properties or commands.
namespace Welravia
{
    public class MinigameUIViewModelBase : BaseUIViewModel
    {
        public MinigameUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public partial class MinigameUIViewModel : MinigameUIViewModelBase
    {
        public MinigameUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
