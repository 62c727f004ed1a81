/*
 * Generated controller of BaseLanguageUI: keeps its view models in the "BaseLanguageUI" manager; it has no commands of its own.
 */
namespace Welravia
{
    public class BaseLanguageUIControllerBase : BasePopupUIController
    {
        [uFrame.IOC.Inject("BaseLanguageUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseLanguageUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseLanguageUI((BaseLanguageUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseLanguageUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseLanguageUI(BaseLanguageUIViewModel viewModel)
        {
            BaseLanguageUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseLanguageUIViewModelManager.Remove(viewModel);
        }
    }
}
