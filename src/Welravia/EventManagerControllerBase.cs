/*
 * Generated base of the event manager's controller: it keeps EventManagerViewModels in their
 * manager and routes each command of one to an overridable method. EventManager is the kernel's
 * event manager instance.
 */
namespace Welravia
{
    public class EventManagerControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _EventManagerViewModelManager;

        private EventManagerViewModel _EventManager;

        [uFrame.IOC.Inject("EventManager")]
        public uFrame.MVVM.ViewModels.IViewModelManager EventManagerViewModelManager
        {
            get { return this._EventManagerViewModelManager; }
            set { this._EventManagerViewModelManager = value; }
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
            this.InitializeEventManager(((EventManagerViewModel)(viewModel)));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new EventManagerViewModel(this.EventAggregator);
        }

        public virtual void InitializeEventManager(EventManagerViewModel viewModel)
        {
            viewModel.SetupEventData.Action = new System.Action<SetupEventDataCommand>(this.SetupEventDataHandler);
            viewModel.ResetAllEventData.Action = new System.Action<ResetAllEventDataCommand>(this.ResetAllEventDataHandler);
            viewModel.RefreshAllEventData.Action = new System.Action<RefreshAllEventDataCommand>(this.RefreshAllEventDataHandler);
            viewModel.ResetEventData.Action = new System.Action<ResetEventDataCommand>(this.ResetEventDataHandler);
            this.EventManagerViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.EventManagerViewModelManager.Remove(viewModel);
        }

        public virtual void SetupEventDataHandler(SetupEventDataCommand command)
        {
            this.SetupEventData((command.Sender as EventManagerViewModel), command.Argument);
        }

        public virtual void SetupEventData(EventManagerViewModel viewModel, EventInfo arg)
        {
        }

        public virtual void ResetAllEventDataHandler(ResetAllEventDataCommand command)
        {
            this.ResetAllEventData((command.Sender as EventManagerViewModel));
        }

        public virtual void ResetAllEventData(EventManagerViewModel viewModel)
        {
        }

        public virtual void RefreshAllEventDataHandler(RefreshAllEventDataCommand command)
        {
            this.RefreshAllEventData((command.Sender as EventManagerViewModel), command);
        }

        public virtual void RefreshAllEventData(EventManagerViewModel viewModel, RefreshAllEventDataCommand arg)
        {
        }

        public virtual void ResetEventDataHandler(ResetEventDataCommand command)
        {
            this.ResetEventData((command.Sender as EventManagerViewModel));
        }

        public virtual void ResetEventData(EventManagerViewModel viewModel)
        {
        }
    }
}
