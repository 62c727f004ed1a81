/*
 * Generated base of the level change manager's controller: it keeps LevelChangeManagerViewModels in
 * their manager and routes each command of one to an overridable method. EventManager is the
 * kernel's event manager instance.
 */
namespace Welravia
{
    public partial class LevelChangeManagerControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _LevelChangeManagerViewModelManager;

        private EventManagerViewModel _EventManager;

        [uFrame.IOC.Inject("LevelChangeManager")]
        public uFrame.MVVM.ViewModels.IViewModelManager LevelChangeManagerViewModelManager
        {
            get { return this._LevelChangeManagerViewModelManager; }
            set { this._LevelChangeManagerViewModelManager = value; }
        }

        [uFrame.IOC.Inject("EventManager")]
        public EventManagerViewModel EventManager
        {
            get { return this._EventManager; }
            set { this._EventManager = value; }
        }

        public System.Collections.Generic.IEnumerable<LevelChangeManagerViewModel> LevelChangeManagerViewModels
        {
            get { return System.Linq.Enumerable.OfType<LevelChangeManagerViewModel>(this.LevelChangeManagerViewModelManager); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeLevelChangeManager(((LevelChangeManagerViewModel)(viewModel)));
        }

        public virtual LevelChangeManagerViewModel CreateLevelChangeManager()
        {
            return ((LevelChangeManagerViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new LevelChangeManagerViewModel(this.EventAggregator);
        }

        public virtual void InitializeLevelChangeManager(LevelChangeManagerViewModel viewModel)
        {
            viewModel.SetupLevelChange.Action = new System.Action<SetupLevelChangeCommand>(this.SetupLevelChangeHandler);
            viewModel.CompleteLevelChange.Action = new System.Action<CompleteLevelChangeCommand>(this.CompleteLevelChangeHandler);
            viewModel.ResetLevelChange.Action = new System.Action<ResetLevelChangeCommand>(this.ResetLevelChangeHandler);
            viewModel.RefreshLevelChange.Action = new System.Action<RefreshLevelChangeCommand>(this.RefreshLevelChangeHandler);
            this.LevelChangeManagerViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.LevelChangeManagerViewModelManager.Remove(viewModel);
        }

        public virtual void SetupLevelChangeHandler(SetupLevelChangeCommand command)
        {
            this.SetupLevelChange((command.Sender as LevelChangeManagerViewModel), command.Argument);
        }

        public virtual void SetupLevelChange(LevelChangeManagerViewModel viewModel, EventDetailInfo arg)
        {
        }

        public virtual void CompleteLevelChangeHandler(CompleteLevelChangeCommand command)
        {
            this.CompleteLevelChange((command.Sender as LevelChangeManagerViewModel));
        }

        public virtual void CompleteLevelChange(LevelChangeManagerViewModel viewModel)
        {
        }

        public virtual void ResetLevelChangeHandler(ResetLevelChangeCommand command)
        {
            this.ResetLevelChange((command.Sender as LevelChangeManagerViewModel));
        }

        public virtual void ResetLevelChange(LevelChangeManagerViewModel viewModel)
        {
        }

        public virtual void RefreshLevelChangeHandler(RefreshLevelChangeCommand command)
        {
            this.RefreshLevelChange((command.Sender as LevelChangeManagerViewModel), command.Argument);
        }

        public virtual void RefreshLevelChange(LevelChangeManagerViewModel viewModel, EventDetailInfo arg)
        {
        }
    }
}
