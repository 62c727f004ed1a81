// The make-the-drug minigame view model and its generated base (uFrame MVVM); neither adds properties or commands.
namespace Welravia
{
    public class MakeDrugMinigameUIViewModelBase : BasePopupUIViewModel
    {
        public MakeDrugMinigameUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public partial class MakeDrugMinigameUIViewModel : MakeDrugMinigameUIViewModelBase
    {
        public MakeDrugMinigameUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
