/*
 * Generated controller of BaseModalPopupUI: keeps its view models in the "BaseModalPopupUI" manager; it has no commands of its own.
 */
namespace Welravia
{
    public class BaseModalPopupUIControllerBase : BasePopupUIController
    {
        [uFrame.IOC.Inject("BaseModalPopupUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseModalPopupUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseModalPopupUI((BaseModalPopupUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseModalPopupUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseModalPopupUI(BaseModalPopupUIViewModel viewModel)
        {
            BaseModalPopupUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseModalPopupUIViewModelManager.Remove(viewModel);
        }
    }
}
