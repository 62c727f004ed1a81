// Generated half of the HUD debug screen controller (uFrame MVVM): keeps its view models in the injected "HudDebugUI" manager from initialization to disposal.
namespace Welravia
{
    public class HudDebugUIControllerBase : BaseDebugUIController
    {
        [uFrame.IOC.Inject("HudDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager HudDebugUIViewModelManager
        {
            get;
            set;
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeHudDebugUI((HudDebugUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new HudDebugUIViewModel(EventAggregator);
        }

        public virtual void InitializeHudDebugUI(HudDebugUIViewModel viewModel)
        {
            HudDebugUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            HudDebugUIViewModelManager.Remove(viewModel);
        }
    }
}
