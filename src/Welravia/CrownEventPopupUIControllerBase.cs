/*
 * Generated controller of CrownEventPopupUI: keeps its view models in the "CrownEventPopupUI" manager; it has no commands of its own.
 */
namespace Welravia
{
    public class CrownEventPopupUIControllerBase : BasePopupUIController
    {
        [uFrame.IOC.Inject("CrownEventPopupUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager CrownEventPopupUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeCrownEventPopupUI((CrownEventPopupUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new CrownEventPopupUIViewModel(EventAggregator);
        }

        public virtual void InitializeCrownEventPopupUI(CrownEventPopupUIViewModel viewModel)
        {
            CrownEventPopupUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            CrownEventPopupUIViewModelManager.Remove(viewModel);
        }
    }
}
