// The find-the-password minigame view model and its generated base (uFrame MVVM); neither adds properties or commands.
namespace Welravia
{
    public class FindPasswordMinigameUIViewModelBase : BasePopupUIViewModel
    {
        public FindPasswordMinigameUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class FindPasswordMinigameUIViewModel : FindPasswordMinigameUIViewModelBase
    {
        public FindPasswordMinigameUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
