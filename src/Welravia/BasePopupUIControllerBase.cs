/*
 * Generated controller of BasePopupUI: keeps its view models in the "BasePopupUI" manager; it has no commands of its own.
 */
namespace Welravia
{
    public class BasePopupUIControllerBase : BaseUIController
    {
        [uFrame.IOC.Inject("BasePopupUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BasePopupUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBasePopupUI((BasePopupUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BasePopupUIViewModel(EventAggregator);
        }

        public virtual void InitializeBasePopupUI(BasePopupUIViewModel viewModel)
        {
            BasePopupUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BasePopupUIViewModelManager.Remove(viewModel);
        }
    }
}
