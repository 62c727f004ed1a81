/*
 * Generated controller of PromotionPopupUI: keeps its view models in the "PromotionPopupUI" manager; it has no commands of its own.
 */
namespace Welravia
{
    public class PromotionPopupUIControllerBase : BasePopupUIController
    {
        [uFrame.IOC.Inject("PromotionPopupUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager PromotionPopupUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializePromotionPopupUI((PromotionPopupUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new PromotionPopupUIViewModel(EventAggregator);
        }

        public virtual void InitializePromotionPopupUI(PromotionPopupUIViewModel viewModel)
        {
            PromotionPopupUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            PromotionPopupUIViewModelManager.Remove(viewModel);
        }
    }
}
