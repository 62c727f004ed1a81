/*
 * Keeps the password minigame popup's view models in an injected manager, without binding any
 * commands. Initialize casts each new view model and registers it, and DisposingViewModel
 * unregisters it once the base disposal is done. FindPasswordMinigameUIViewModels therefore
 * reflects the minigames currently alive.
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
    /// This class is a generated base class for Welravia:FindPasswordMinigameUIController.
    /// 
    /// </summary>
    public class FindPasswordMinigameUIControllerBase : BasePopupUIController {
        
        /// <summary>
        /// Stays null until injection fills it; every tracking call reads it.
        /// </summary>
        private IViewModelManager _FindPasswordMinigameUIViewModelManager;
        
        public FindPasswordMinigameUIControllerBase() : 
                base() {
        }
        
        /// <summary>
        /// Constructor dependency.
        /// </summary>
        [Inject("FindPasswordMinigameUI")]
        public IViewModelManager FindPasswordMinigameUIViewModelManager {
            // Filled by injection under the "FindPasswordMinigameUI" key, so all users of that key
            // share the same manager.
            get {
                return _FindPasswordMinigameUIViewModelManager;
            }
            set {
                _FindPasswordMinigameUIViewModelManager = value;
            }
        }
        
        public IEnumerable<FindPasswordMinigameUIViewModel> FindPasswordMinigameUIViewModels {
            get {
                // Lazy: each enumeration re-reads the manager and drops entries of other types; it
                // throws ArgumentNullException before injection.
                return this.FindPasswordMinigameUIViewModelManager.OfType<FindPasswordMinigameUIViewModel>();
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
            // A view model of another type makes this cast throw, so it is never registered.
            this.InitializeFindPasswordMinigameUI(((FindPasswordMinigameUIViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Creates a new FindPasswordMinigameUIViewModel instance.
        /// </summary>
        public virtual FindPasswordMinigameUIViewModel CreateFindPasswordMinigameUI() {
            // Passes a new GUID string as the identifier; the cast throws if Create returns a
            // different view model type.
            return ((FindPasswordMinigameUIViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The new view model is built with the controller's EventAggregator instance.
            return new FindPasswordMinigameUIViewModel(EventAggregator);
        }

        /// <summary>
        /// Binds the commands methods
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeFindPasswordMinigameUI(FindPasswordMinigameUIViewModel viewModel) {
            // Registration is the only setup here, because this screen binds no commands.
            this.FindPasswordMinigameUIViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The base disposal runs while the minigame is still registered; it is removed only
            // afterwards.
            this.FindPasswordMinigameUIViewModelManager.Remove(viewModel);
        }
        

    }
}
