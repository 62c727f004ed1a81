// The puzzle minigame view model and its generated base (uFrame MVVM); neither adds properties or commands.
namespace Welravia
{
    public class PuzzleMinigameUIViewModelBase : BasePopupUIViewModel
    {
        public PuzzleMinigameUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public partial class PuzzleMinigameUIViewModel : PuzzleMinigameUIViewModelBase
    {
        public PuzzleMinigameUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
