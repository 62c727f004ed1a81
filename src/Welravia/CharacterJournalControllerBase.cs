/*
 * Tracks the character journal screen's view models in an injected manager and passes five player
 * commands to methods a subclass overrides. Initialize casts the new view model, binds the Save,
 * UnlockCharacterJournalItemInfo, Load, Reload and LoadCharacterJournalGameData commands to
 * Handler methods, and then adds it to the manager. DisposingViewModel removes it again, so
 * CharacterJournalViewModels holds only initialized, undisposed view models. Every handler reads
 * the command's sender as a CharacterJournalViewModel. Only the unlock handler also forwards the
 * command object itself.
 */
using System;
using System.Collections.Generic; 
using System.Linq;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;


namespace Welravia { 
    /// <summary>
    /// This class is a generated base class for Welravia:CharacterJournalController.
    /// 
    /// </summary>
    public class CharacterJournalControllerBase : BaseUIController {
        
        /// <summary>
        /// Null until injection; Add, Remove and the listing property all go through it.
        /// </summary>
        private IViewModelManager _CharacterJournalViewModelManager;
        
        public CharacterJournalControllerBase() : 
                base() {
        }
        
        /// <summary>
        /// Constructor dependency.
        /// </summary>
        [Inject("CharacterJournal")]
        public IViewModelManager CharacterJournalViewModelManager {
            // Set by injection under the "CharacterJournal" key, so every instance of this
            // controller uses the manager registered under that name.
            get {
                return _CharacterJournalViewModelManager;
            }
            set {
                _CharacterJournalViewModelManager = value;
            }
        }
        
        public IEnumerable<CharacterJournalViewModel> CharacterJournalViewModels {
            get {
                // Re-evaluated on every enumeration, so it reflects additions and removals made
                // since; entries of other types are skipped.
                return this.CharacterJournalViewModelManager.OfType<CharacterJournalViewModel>();
            }
        }
        
        /// <summary>
        /// Gets fired once the dependency properties are injected.
        /// </summary>
        public override void Setup() {
            base.Setup();
        }
        
        /// <summary>
        /// Gets called when a new viewmodel has been created (aka when an entity is created)
        /// </summary>
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // A view model of another type makes this cast throw, leaving its commands unbound and
            // the view model untracked.
            this.InitializeCharacterJournal(((CharacterJournalViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Creates a new CharacterJournalViewModel instance.
        /// </summary>
        public virtual CharacterJournalViewModel CreateCharacterJournal() {
            // Each call passes a new GUID string as the identifier; the cast throws if Create
            // returns a view model of another type.
            return ((CharacterJournalViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The view model is built around the controller's EventAggregator instance.
            return new CharacterJournalViewModel(EventAggregator);
        }

        /// <summary>
        /// Binds the commands methods
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeCharacterJournal(CharacterJournalViewModel viewModel) {
				// Each Action assignment overwrites whatever was bound before, so a repeated call
				// rebinds rather than stacking handlers.
				viewModel.Save.Action = new System.Action<SaveCommand>(this.SaveHandler);
				viewModel.UnlockCharacterJournalItemInfo.Action = new System.Action<UnlockCharacterJournalItemInfoCommand>(this.UnlockCharacterJournalItemInfoHandler);
				viewModel.Load.Action = new System.Action<LoadCommand>(this.LoadHandler);
				viewModel.Reload.Action = new System.Action<ReloadCommand>(this.ReloadHandler);
				viewModel.LoadCharacterJournalGameData.Action = new System.Action<LoadCharacterJournalGameDataCommand>(this.LoadCharacterJournalGameDataHandler);
            // Tracking starts only after all five commands are bound.
            this.CharacterJournalViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The base class handles disposal first, while the view model is still listed; only
            // then is it dropped from the manager.
            this.CharacterJournalViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Command Handler
        /// </summary>
        public virtual void Save(CharacterJournalViewModel viewModel) {
        }
        
        /// <summary>
        /// Command Handler
        /// </summary>
        public virtual void Load(CharacterJournalViewModel viewModel) {
        }
        
        /// <summary>
        /// Command Handler
        /// </summary>
        public virtual void Reload(CharacterJournalViewModel viewModel) {
        }
        
        /// <summary>
        /// Command Handler
        /// </summary>
        public virtual void LoadCharacterJournalGameData(CharacterJournalViewModel viewModel) {
        }
        
        public virtual void SaveHandler(SaveCommand command) {
            // The as cast turns a sender of another type into null, which Save must then handle;
            // the command itself is not passed on.
            this.Save(command.Sender as CharacterJournalViewModel);
        }
        
        public virtual void UnlockCharacterJournalItemInfoHandler(UnlockCharacterJournalItemInfoCommand command) {
            // This is the one handler here that hands the command object through, so the override
            // can read what the command carries alongside the possibly null view model.
            this.UnlockCharacterJournalItemInfo(command.Sender as CharacterJournalViewModel, command);
        }
        
        public virtual void LoadHandler(LoadCommand command) {
            // Forwards only the sender to Load, or null if the sender has the wrong type.
            this.Load(command.Sender as CharacterJournalViewModel);
        }
        
        public virtual void ReloadHandler(ReloadCommand command) {
            // Forwards only the sender to Reload, or null if the sender has the wrong type.
            this.Reload(command.Sender as CharacterJournalViewModel);
        }
        
        public virtual void LoadCharacterJournalGameDataHandler(LoadCharacterJournalGameDataCommand command) {
            // LoadCharacterJournalGameData receives the sender alone, or null for a sender of
            // another type.
            this.LoadCharacterJournalGameData(command.Sender as CharacterJournalViewModel);
        }
        
        /// <summary>
        /// This method must be overridden and will be called after UnlockCharacterJournalItemInfo Command is executed. It will contain game logic.
        /// </summary>
        /// <param name="arg">The UnlockCharacterJournalItemInfoCommand dto</param>
        public virtual void UnlockCharacterJournalItemInfo(CharacterJournalViewModel viewModel, UnlockCharacterJournalItemInfoCommand arg) {
        }
    }
}
