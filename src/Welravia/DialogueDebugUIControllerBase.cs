// Generated half of the dialogue debug screen controller (uFrame MVVM): keeps its view models in the injected "DialogueDebugUI" manager from initialization to disposal.
namespace Welravia
{
    public class DialogueDebugUIControllerBase : BaseDebugUIController
    {
        [uFrame.IOC.Inject("DialogueDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager DialogueDebugUIViewModelManager
        {
            get;
            set;
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeDialogueDebugUI((DialogueDebugUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new DialogueDebugUIViewModel(EventAggregator);
        }

        public virtual void InitializeDialogueDebugUI(DialogueDebugUIViewModel viewModel)
        {
            DialogueDebugUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            DialogueDebugUIViewModelManager.Remove(viewModel);
        }
    }
}
