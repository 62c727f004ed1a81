/*
 * Generated controller of BaseSystemMessageUI: keeps its view models in the "BaseSystemMessageUI" manager; it has no commands of its own.
 */
namespace Welravia
{
    public class BaseSystemMessageUIControllerBase : BaseUIController
    {
        [uFrame.IOC.Inject("BaseSystemMessageUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseSystemMessageUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseSystemMessageUI((BaseSystemMessageUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseSystemMessageUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseSystemMessageUI(BaseSystemMessageUIViewModel viewModel)
        {
            BaseSystemMessageUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseSystemMessageUIViewModelManager.Remove(viewModel);
        }
    }
}
