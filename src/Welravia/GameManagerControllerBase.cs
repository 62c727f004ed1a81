/*
 * Generated base of the game manager's controller: it keeps GameManagerViewModels in their manager
 * and routes each command of one to an overridable method. GameManager and EventManager are the
 * kernel's instances.
 */
namespace Welravia
{
    public class GameManagerControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _GameManagerViewModelManager;

        private GameManagerViewModel _GameManager;
        private EventManagerViewModel _EventManager;

        [uFrame.IOC.Inject("GameManager")]
        public uFrame.MVVM.ViewModels.IViewModelManager GameManagerViewModelManager
        {
            get { return this._GameManagerViewModelManager; }
            set { this._GameManagerViewModelManager = value; }
        }

        [uFrame.IOC.Inject("GameManager")]
        public GameManagerViewModel GameManager
        {
            get { return this._GameManager; }
            set { this._GameManager = value; }
        }

        [uFrame.IOC.Inject("EventManager")]
        public EventManagerViewModel EventManager
        {
            get { return this._EventManager; }
            set { this._EventManager = value; }
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeGameManager(((GameManagerViewModel)(viewModel)));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new GameManagerViewModel(this.EventAggregator);
        }

        public virtual void InitializeGameManager(GameManagerViewModel viewModel)
        {
            viewModel.RemoveItemInGameManagerCollection.Action = new System.Action<RemoveItemInGameManagerCollectionCommand>(this.RemoveItemInGameManagerCollectionHandler);
            viewModel.ResetCollection.Action = new System.Action<ResetCollectionCommand>(this.ResetCollectionHandler);
            this.GameManagerViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.GameManagerViewModelManager.Remove(viewModel);
        }

        public virtual void RemoveItemInGameManagerCollectionHandler(RemoveItemInGameManagerCollectionCommand command)
        {
            this.RemoveItemInGameManagerCollection((command.Sender as GameManagerViewModel), command);
        }

        public virtual void RemoveItemInGameManagerCollection(GameManagerViewModel viewModel, RemoveItemInGameManagerCollectionCommand arg)
        {
        }

        public virtual void ResetCollectionHandler(ResetCollectionCommand command)
        {
            this.ResetCollection((command.Sender as GameManagerViewModel));
        }

        public virtual void ResetCollection(GameManagerViewModel viewModel)
        {
        }
    }
}
