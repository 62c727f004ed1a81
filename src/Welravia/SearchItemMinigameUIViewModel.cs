// The search-the-items minigame view model and its generated base (uFrame MVVM); neither adds properties or commands.
namespace Welravia
{
    public class SearchItemMinigameUIViewModelBase : BasePopupUIViewModel
    {
        public SearchItemMinigameUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public partial class SearchItemMinigameUIViewModel : SearchItemMinigameUIViewModelBase
    {
        public SearchItemMinigameUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
