// Generated half of the sequence console debug screen controller (uFrame MVVM): keeps its view models in the injected "SequenceConsoleDebugUI" manager from initialization to disposal.
namespace Welravia
{
    using System.Linq;

    public class SequenceConsoleDebugUIControllerBase : BaseDebugUIController
    {
        [uFrame.IOC.Inject("SequenceConsoleDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager SequenceConsoleDebugUIViewModelManager
        {
            get;
            set;
        }

        public System.Collections.Generic.IEnumerable<SequenceConsoleDebugUIViewModel> SequenceConsoleDebugUIViewModels
        {
            get { return SequenceConsoleDebugUIViewModelManager.OfType<SequenceConsoleDebugUIViewModel>(); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeSequenceConsoleDebugUI((SequenceConsoleDebugUIViewModel)viewModel);
        }

        public virtual SequenceConsoleDebugUIViewModel CreateSequenceConsoleDebugUI()
        {
            return (SequenceConsoleDebugUIViewModel)Create(System.Guid.NewGuid().ToString());
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new SequenceConsoleDebugUIViewModel(EventAggregator);
        }

        public virtual void InitializeSequenceConsoleDebugUI(SequenceConsoleDebugUIViewModel viewModel)
        {
            SequenceConsoleDebugUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            SequenceConsoleDebugUIViewModelManager.Remove(viewModel);
        }
    }
}
