/*
 * Controller of the game message screen (generated base and its hand-written half); it adds nothing to BaseUIController.
 */
namespace Welravia
{
    public class BaseGameMessageUIControllerBase : BaseUIController
    {
        [uFrame.IOC.Inject("BaseGameMessageUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseGameMessageUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseGameMessageUI((BaseGameMessageUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseGameMessageUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseGameMessageUI(BaseGameMessageUIViewModel viewModel)
        {
            BaseGameMessageUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseGameMessageUIViewModelManager.Remove(viewModel);
        }
    }

    public class BaseGameMessageUIController : BaseGameMessageUIControllerBase
    {
    }
}
