// The touch-the-target minigame view model and its generated base (uFrame MVVM); neither adds properties or commands.
namespace Welravia
{
    public class TouchMinigameUIViewModelBase : BasePopupUIViewModel
    {
        public TouchMinigameUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public partial class TouchMinigameUIViewModel : TouchMinigameUIViewModelBase
    {
        public TouchMinigameUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
