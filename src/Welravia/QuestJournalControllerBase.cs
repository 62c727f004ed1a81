/*
 * Routes quest journal commands to overridable hooks and keeps QuestJournalViewModel instances in
 * an injected manager. InitializeQuestJournal binds five commands to handlers and then registers
 * the view model. Each handler casts command.Sender back to QuestJournalViewModel and calls a
 * matching virtual method, all of them empty here. Subclasses supply the real save, load, reload,
 * item data and unlock behaviour. DisposingViewModel unregisters after the base cleanup.
 */
namespace Welravia {
    using System.Linq;
    
    public class QuestJournalControllerBase : BaseUIController {
        
        /// <summary>
        /// Injected by name from the container. It must be set before Initialize or
        /// DisposingViewModel, both of which call it directly.
        /// </summary>
        [uFrame.IOC.Inject("QuestJournal")]
        public uFrame.MVVM.ViewModels.IViewModelManager QuestJournalViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<QuestJournalViewModel> QuestJournalViewModels {
            get {
                // Lazily filtered, so it always matches the manager's current contents.
                return QuestJournalViewModelManager.OfType<QuestJournalViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type, before any
            // command is bound.
            this.InitializeQuestJournal(((QuestJournalViewModel)(viewModel)));
        }
        
        // Use this to create a new QuestJournalViewModel
        public virtual QuestJournalViewModel CreateQuestJournal() {
            return ((QuestJournalViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new QuestJournalViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeQuestJournal(QuestJournalViewModel viewModel) {
            // Every command is bound before Add, so anything that finds the view model through the
            // manager can already execute them. For example, executing Load goes to LoadHandler,
            // then to Load with the sending view model.
            viewModel.Save.Action = new System.Action<SaveCommand>(this.SaveHandler);
            viewModel.Load.Action = new System.Action<LoadCommand>(this.LoadHandler);
            viewModel.Reload.Action = new System.Action<ReloadCommand>(this.ReloadHandler);
            // This command's hook receives only the view model, not the command, so any values
            // carried by the command do not reach it.
            viewModel.SetQuestJournalItemSaveData.Action = new System.Action<SetQuestJournalItemSaveDataCommand>(this.SetQuestJournalItemSaveDataHandler);
            viewModel.UnlockQuestJournalItemInfo.Action = new System.Action<UnlockQuestJournalItemInfoCommand>(this.UnlockQuestJournalItemInfoHandler);
            QuestJournalViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            QuestJournalViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// These hooks are empty. Commands routed to a hook that is not overridden are accepted and
        /// have no effect.
        /// </summary>
        public virtual void Save(QuestJournalViewModel viewModel) {
        }
        
        public virtual void Load(QuestJournalViewModel viewModel) {
        }
        
        public virtual void Reload(QuestJournalViewModel viewModel) {
        }
        
        public virtual void SetQuestJournalItemSaveData(QuestJournalViewModel viewModel) {
        }
        
        public virtual void SaveHandler(SaveCommand command) {
            // The as cast yields null when Sender is not a QuestJournalViewModel, so the hook is
            // called with null rather than an exception being thrown.
            this.Save((command.Sender as QuestJournalViewModel));
        }
        
        public virtual void LoadHandler(LoadCommand command) {
            this.Load((command.Sender as QuestJournalViewModel));
        }
        
        public virtual void ReloadHandler(ReloadCommand command) {
            this.Reload((command.Sender as QuestJournalViewModel));
        }
        
        public virtual void SetQuestJournalItemSaveDataHandler(SetQuestJournalItemSaveDataCommand command) {
            this.SetQuestJournalItemSaveData((command.Sender as QuestJournalViewModel));
        }
        
        public virtual void UnlockQuestJournalItemInfoHandler(UnlockQuestJournalItemInfoCommand command) {
            // Only the unlock handler forwards the command itself along with the view model.
            this.UnlockQuestJournalItemInfo((command.Sender as QuestJournalViewModel), command);
        }
        
        /// <summary>
        /// arg is the executed command instance, passed through unchanged, so an override can read
        /// what it carries.
        /// </summary>
        public virtual void UnlockQuestJournalItemInfo(QuestJournalViewModel viewModel, UnlockQuestJournalItemInfoCommand arg) {
        }
    }
}
