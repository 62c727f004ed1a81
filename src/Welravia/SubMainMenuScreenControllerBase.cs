/*
 * Generated base of the main menu screens' controller: a BaseUIController that also keeps
 * SubMainMenuScreenViewModels in their manager. MainMenuRoot is the main menu system's instance.
 */
namespace Welravia
{
    public partial class SubMainMenuScreenControllerBase : BaseUIController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _SubMainMenuScreenViewModelManager;

        private MainMenuRootViewModel _MainMenuRoot;

        [uFrame.IOC.Inject("SubMainMenuScreen")]
        public uFrame.MVVM.ViewModels.IViewModelManager SubMainMenuScreenViewModelManager
        {
            get { return this._SubMainMenuScreenViewModelManager; }
            set { this._SubMainMenuScreenViewModelManager = value; }
        }

        [uFrame.IOC.Inject("MainMenuRoot")]
        public MainMenuRootViewModel MainMenuRoot
        {
            get { return this._MainMenuRoot; }
            set { this._MainMenuRoot = value; }
        }

        public System.Collections.Generic.IEnumerable<SubMainMenuScreenViewModel> SubMainMenuScreenViewModels
        {
            get { return System.Linq.Enumerable.OfType<SubMainMenuScreenViewModel>(this.SubMainMenuScreenViewModelManager); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeSubMainMenuScreen(((SubMainMenuScreenViewModel)(viewModel)));
        }

        public virtual SubMainMenuScreenViewModel CreateSubMainMenuScreen()
        {
            return ((SubMainMenuScreenViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new SubMainMenuScreenViewModel(this.EventAggregator);
        }

        public virtual void InitializeSubMainMenuScreen(SubMainMenuScreenViewModel viewModel)
        {
            this.SubMainMenuScreenViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.SubMainMenuScreenViewModelManager.Remove(viewModel);
        }
    }
}
