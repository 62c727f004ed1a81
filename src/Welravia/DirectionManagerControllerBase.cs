/*
 * Generated base of the direction manager's controller: it keeps DirectionManagerViewModels in
 * their manager and routes each command of one to an overridable method, with the command's
 * argument where it has one. EventManager is the kernel's event manager instance.
 */
namespace Welravia
{
    public class DirectionManagerControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _DirectionManagerViewModelManager;

        private EventManagerViewModel _EventManager;

        [uFrame.IOC.Inject("DirectionManager")]
        public uFrame.MVVM.ViewModels.IViewModelManager DirectionManagerViewModelManager
        {
            get { return this._DirectionManagerViewModelManager; }
            set { this._DirectionManagerViewModelManager = value; }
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
            this.InitializeDirectionManager(((DirectionManagerViewModel)(viewModel)));
        }

        public virtual DirectionManagerViewModel CreateDirectionManager()
        {
            return ((DirectionManagerViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new DirectionManagerViewModel(this.EventAggregator);
        }

        public virtual void InitializeDirectionManager(DirectionManagerViewModel viewModel)
        {
            viewModel.SetupDirection.Action = new System.Action<SetupDirectionCommand>(this.SetupDirectionHandler);
            viewModel.CompleteDirection.Action = new System.Action<CompleteDirectionCommand>(this.CompleteDirectionHandler);
            viewModel.ResetDirection.Action = new System.Action<ResetDirectionCommand>(this.ResetDirectionHandler);
            viewModel.RefreshDirection.Action = new System.Action<RefreshDirectionCommand>(this.RefreshDirectionHandler);
            this.DirectionManagerViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.DirectionManagerViewModelManager.Remove(viewModel);
        }

        public virtual void SetupDirectionHandler(SetupDirectionCommand command)
        {
            this.SetupDirection((command.Sender as DirectionManagerViewModel), command.Argument);
        }

        public virtual void SetupDirection(DirectionManagerViewModel viewModel, EventDetailInfo arg)
        {
        }

        public virtual void CompleteDirectionHandler(CompleteDirectionCommand command)
        {
            this.CompleteDirection((command.Sender as DirectionManagerViewModel));
        }

        public virtual void CompleteDirection(DirectionManagerViewModel viewModel)
        {
        }

        public virtual void ResetDirectionHandler(ResetDirectionCommand command)
        {
            this.ResetDirection((command.Sender as DirectionManagerViewModel));
        }

        public virtual void ResetDirection(DirectionManagerViewModel viewModel)
        {
        }

        public virtual void RefreshDirectionHandler(RefreshDirectionCommand command)
        {
            this.RefreshDirection((command.Sender as DirectionManagerViewModel), command.Argument);
        }

        public virtual void RefreshDirection(DirectionManagerViewModel viewModel, EventDetailInfo arg)
        {
        }
    }
}
