/*
 * Generated base of the main menu root's controller: it keeps MainMenuRootViewModels in their
 * manager; the view model has no commands.
 */
namespace Welravia
{
    public partial class MainMenuRootControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _MainMenuRootViewModelManager;

        [uFrame.IOC.Inject("MainMenuRoot")]
        public uFrame.MVVM.ViewModels.IViewModelManager MainMenuRootViewModelManager
        {
            get { return this._MainMenuRootViewModelManager; }
            set { this._MainMenuRootViewModelManager = value; }
        }

        public System.Collections.Generic.IEnumerable<MainMenuRootViewModel> MainMenuRootViewModels
        {
            get { return System.Linq.Enumerable.OfType<MainMenuRootViewModel>(this.MainMenuRootViewModelManager); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeMainMenuRoot(((MainMenuRootViewModel)(viewModel)));
        }

        public virtual MainMenuRootViewModel CreateMainMenuRoot()
        {
            return ((MainMenuRootViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new MainMenuRootViewModel(this.EventAggregator);
        }

        public virtual void InitializeMainMenuRoot(MainMenuRootViewModel viewModel)
        {
            this.MainMenuRootViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.MainMenuRootViewModelManager.Remove(viewModel);
        }
    }
}
