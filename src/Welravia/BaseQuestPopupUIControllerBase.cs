/*
 * Generated controller of BaseQuestPopupUI: keeps its view models in the "BaseQuestPopupUI" manager; it has no commands of its own.
 */
namespace Welravia
{
    public class BaseQuestPopupUIControllerBase : BasePopupUIController
    {
        [uFrame.IOC.Inject("BaseQuestPopupUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseQuestPopupUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseQuestPopupUI((BaseQuestPopupUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseQuestPopupUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseQuestPopupUI(BaseQuestPopupUIViewModel viewModel)
        {
            BaseQuestPopupUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseQuestPopupUIViewModelManager.Remove(viewModel);
        }
    }
}
