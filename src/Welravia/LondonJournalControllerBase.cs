/*
 * Routes journal commands from LondonJournalViewModel instances to overridable hooks and keeps
 * those view models in an injected manager. InitializeLondonJournal binds each command's Action to
 * a handler. Each handler casts command.Sender back to the view model and calls the matching empty
 * virtual method. Subclasses put behaviour in Save, Load, Reload, UnlockLondonJournalItem and
 * RestoreLondonJournalItem. DisposingViewModel unregisters the view model after the base cleanup.
 */
namespace Welravia {
    using System.Linq;
    
    public class LondonJournalControllerBase : BaseUIController {
        
        /// <summary>
        /// This is resolved by name from the container and must be set before Initialize or
        /// DisposingViewModel, which both use it directly.
        /// </summary>
        [uFrame.IOC.Inject("LondonJournal")]
        public uFrame.MVVM.ViewModels.IViewModelManager LondonJournalViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<LondonJournalViewModel> LondonJournalViewModels {
            get {
                // Lazily filtered, so it reflects the manager at the moment of enumeration.
                return LondonJournalViewModelManager.OfType<LondonJournalViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws for any other view model type, before any command is bound.
            this.InitializeLondonJournal(((LondonJournalViewModel)(viewModel)));
        }
        
        // Use this to create a new LondonJournalViewModel
        public virtual LondonJournalViewModel CreateLondonJournal() {
            return ((LondonJournalViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new LondonJournalViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeLondonJournal(LondonJournalViewModel viewModel) {
            // Commands are bound before the view model is added. Anything that finds it through
            // the manager can therefore already execute them. For example, executing Save on a
            // view model goes to SaveHandler, then to Save with that view model.
            viewModel.Save.Action = new System.Action<SaveCommand>(this.SaveHandler);
            viewModel.Load.Action = new System.Action<LoadCommand>(this.LoadHandler);
            viewModel.Reload.Action = new System.Action<ReloadCommand>(this.ReloadHandler);
            // Unlock is the only command here whose hook also receives the command object, so an
            // override can read the values it carries.
            viewModel.UnlockLondonJournalItem.Action = new System.Action<UnlockLondonJournalItemCommand>(this.UnlockLondonJournalItemHandler);
            viewModel.RestoreLondonJournalItem.Action = new System.Action<RestoreLondonJournalItemCommand>(this.RestoreLondonJournalItemHandler);
            LondonJournalViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            LondonJournalViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// These hooks do nothing here. A command whose hook is not overridden is accepted and
        /// silently has no effect.
        /// </summary>
        public virtual void Save(LondonJournalViewModel viewModel) {
        }
        
        public virtual void Load(LondonJournalViewModel viewModel) {
        }
        
        public virtual void Reload(LondonJournalViewModel viewModel) {
        }
        
        public virtual void RestoreLondonJournalItem(LondonJournalViewModel viewModel) {
        }
        
        public virtual void SaveHandler(SaveCommand command) {
            // The as cast yields null when Sender is not a LondonJournalViewModel, so the hook
            // then receives null instead of an exception being raised.
            this.Save((command.Sender as LondonJournalViewModel));
        }
        
        public virtual void LoadHandler(LoadCommand command) {
            this.Load((command.Sender as LondonJournalViewModel));
        }
        
        public virtual void ReloadHandler(ReloadCommand command) {
            this.Reload((command.Sender as LondonJournalViewModel));
        }
        
        public virtual void UnlockLondonJournalItemHandler(UnlockLondonJournalItemCommand command) {
            // Both the sending view model and the original command are forwarded, unlike the other
            // handlers.
            this.UnlockLondonJournalItem((command.Sender as LondonJournalViewModel), command);
        }
        
        public virtual void RestoreLondonJournalItemHandler(RestoreLondonJournalItemCommand command) {
            // Restore forwards only the view model, so its hook cannot see the command object.
            this.RestoreLondonJournalItem((command.Sender as LondonJournalViewModel));
        }
        
        /// <summary>
        /// arg is the same command instance that was executed, passed through unchanged by the
        /// handler.
        /// </summary>
        public virtual void UnlockLondonJournalItem(LondonJournalViewModel viewModel, UnlockLondonJournalItemCommand arg) {
        }
    }
}
