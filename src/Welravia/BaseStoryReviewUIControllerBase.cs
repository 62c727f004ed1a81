/*
 * Generated controller of BaseStoryReviewUI: keeps its view models in the "BaseStoryReviewUI" manager; it has no commands of its own.
 */
namespace Welravia
{
    public class BaseStoryReviewUIControllerBase : BasePopupUIController
    {
        [uFrame.IOC.Inject("BaseStoryReviewUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseStoryReviewUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseStoryReviewUI((BaseStoryReviewUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseStoryReviewUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseStoryReviewUI(BaseStoryReviewUIViewModel viewModel)
        {
            BaseStoryReviewUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseStoryReviewUIViewModelManager.Remove(viewModel);
        }
    }
}
