/*
 * Generated base of the main menu's first screen's controller: it keeps MenuScreenViewModels in
 * their manager and routes SelectNewGame and SelectContinue to overridable methods.
 */
namespace Welravia
{
    public partial class MenuScreenControllerBase : SubMainMenuScreenController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _MenuScreenViewModelManager;

        [uFrame.IOC.Inject("MenuScreen")]
        public uFrame.MVVM.ViewModels.IViewModelManager MenuScreenViewModelManager
        {
            get { return this._MenuScreenViewModelManager; }
            set { this._MenuScreenViewModelManager = value; }
        }

        public System.Collections.Generic.IEnumerable<MenuScreenViewModel> MenuScreenViewModels
        {
            get { return System.Linq.Enumerable.OfType<MenuScreenViewModel>(this.MenuScreenViewModelManager); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeMenuScreen(((MenuScreenViewModel)(viewModel)));
        }

        public virtual MenuScreenViewModel CreateMenuScreen()
        {
            return ((MenuScreenViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new MenuScreenViewModel(this.EventAggregator);
        }

        public virtual void InitializeMenuScreen(MenuScreenViewModel viewModel)
        {
            viewModel.SelectNewGame.Action = new System.Action<SelectNewGameCommand>(this.SelectNewGameHandler);
            viewModel.SelectContinue.Action = new System.Action<SelectContinueCommand>(this.SelectContinueHandler);
            this.MenuScreenViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.MenuScreenViewModelManager.Remove(viewModel);
        }

        public virtual void SelectNewGameHandler(SelectNewGameCommand command)
        {
            this.SelectNewGame((command.Sender as MenuScreenViewModel));
        }

        public virtual void SelectNewGame(MenuScreenViewModel viewModel)
        {
        }

        public virtual void SelectContinueHandler(SelectContinueCommand command)
        {
            this.SelectContinue((command.Sender as MenuScreenViewModel));
        }

        public virtual void SelectContinue(MenuScreenViewModel viewModel)
        {
        }
    }
}
