/*
 * Tracks character journal item view models in an injected manager, with no commands to bind.
 * Initialize casts each new view model and adds it to the manager, and DisposingViewModel removes
 * it after the base disposal. As a result, CharacterJournalItemViewModels lists the items that are
 * currently alive.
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
    /// This class is a generated base class for Welravia:CharacterJournalItemController.
    /// 
    /// </summary>
    public class CharacterJournalItemControllerBase : Controller {
        
        /// <summary>
        /// Null until injection; all tracking reads it.
        /// </summary>
        private IViewModelManager _CharacterJournalItemViewModelManager;
        
        public CharacterJournalItemControllerBase() : 
                base() {
        }
        
        /// <summary>
        /// Constructor dependency.
        /// </summary>
        [Inject("CharacterJournalItem")]
        public IViewModelManager CharacterJournalItemViewModelManager {
            // Filled by injection under the "CharacterJournalItem" key.
            get {
                return _CharacterJournalItemViewModelManager;
            }
            set {
                _CharacterJournalItemViewModelManager = value;
            }
        }
        
        public IEnumerable<CharacterJournalItemViewModel> CharacterJournalItemViewModels {
            get {
                // Lazy and re-read on every enumeration; non-item entries are skipped, and it
                // throws while the manager is null.
                return this.CharacterJournalItemViewModelManager.OfType<CharacterJournalItemViewModel>();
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
            // Throws InvalidCastException for another view model type before that view model is
            // tracked.
            this.InitializeCharacterJournalItem(((CharacterJournalItemViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Creates a new CharacterJournalItemViewModel instance.
        /// </summary>
        public virtual CharacterJournalItemViewModel CreateCharacterJournalItem() {
            // Uses a new GUID string as the identifier; the cast fails if Create returns another
            // type.
            return ((CharacterJournalItemViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // Shares this controller's EventAggregator instance with the new view model.
            return new CharacterJournalItemViewModel(EventAggregator);
        }

        /// <summary>
        /// Binds the commands methods
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeCharacterJournalItem(CharacterJournalItemViewModel viewModel) {
            // With no commands, adding to the manager is the only setup this step performs.
            this.CharacterJournalItemViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removal follows the base disposal, so the item is still listed while the base class
            // runs.
            this.CharacterJournalItemViewModelManager.Remove(viewModel);
        }
        

    }
}
