// Generated half of the level selection debug screen controller (uFrame MVVM): keeps its view models in the injected "LevelSelectionDebugUI" manager from initialization to disposal.
namespace Welravia
{
    using System.Linq;

    public class LevelSelectionDebugUIControllerBase : BaseDebugUIController
    {
        [uFrame.IOC.Inject("LevelSelectionDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager LevelSelectionDebugUIViewModelManager
        {
            get;
            set;
        }

        public System.Collections.Generic.IEnumerable<LevelSelectionDebugUIViewModel> LevelSelectionDebugUIViewModels
        {
            get { return LevelSelectionDebugUIViewModelManager.OfType<LevelSelectionDebugUIViewModel>(); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeLevelSelectionDebugUI((LevelSelectionDebugUIViewModel)viewModel);
        }

        public virtual LevelSelectionDebugUIViewModel CreateLevelSelectionDebugUI()
        {
            return (LevelSelectionDebugUIViewModel)Create(System.Guid.NewGuid().ToString());
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new LevelSelectionDebugUIViewModel(EventAggregator);
        }

        public virtual void InitializeLevelSelectionDebugUI(LevelSelectionDebugUIViewModel viewModel)
        {
            LevelSelectionDebugUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            LevelSelectionDebugUIViewModelManager.Remove(viewModel);
        }
    }
}
