/*
 * Tracks the in-game display's view models in an injected manager and passes its single
 * ShowDirectly command to an overridable method. Initialize casts the new view model, binds
 * ShowDirectly to ShowDirectlyHandler, and then adds it to the manager. DisposingViewModel removes
 * it after the base disposal. ShowDirectlyHandler turns the command's sender into the view model
 * argument for ShowDirectly, which does nothing until a subclass overrides it.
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
    /// This class is a generated base class for Welravia:GameHUDUIController.
    /// 
    /// </summary>
    public class GameHUDUIControllerBase : BaseUIController {
        
        /// <summary>
        /// Null until injection; binding, tracking and listing all read it.
        /// </summary>
        private IViewModelManager _GameHUDUIViewModelManager;
        
        public GameHUDUIControllerBase() : 
                base() {
        }
        
        /// <summary>
        /// Constructor dependency.
        /// </summary>
        [Inject("GameHUDUI")]
        public IViewModelManager GameHUDUIViewModelManager {
            // Filled by injection under the "GameHUDUI" key.
            get {
                return _GameHUDUIViewModelManager;
            }
            set {
                _GameHUDUIViewModelManager = value;
            }
        }
        
        public IEnumerable<GameHUDUIViewModel> GameHUDUIViewModels {
            get {
                // Re-evaluated on every enumeration; entries of other types are skipped, and it
                // throws while the manager is null.
                return this.GameHUDUIViewModelManager.OfType<GameHUDUIViewModel>();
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
            // The cast throws for any other view model type, so that view model is neither bound
            // nor tracked.
            this.InitializeGameHUDUI(((GameHUDUIViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Creates a new GameHUDUIViewModel instance.
        /// </summary>
        public virtual GameHUDUIViewModel CreateGameHUDUI() {
            // A new GUID string is the identifier; the cast fails if Create returns another type.
            return ((GameHUDUIViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The new view model gets this controller's EventAggregator instance.
            return new GameHUDUIViewModel(EventAggregator);
        }

        /// <summary>
        /// Binds the commands methods
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeGameHUDUI(GameHUDUIViewModel viewModel) {
				// Assignment replaces any earlier ShowDirectly binding, and it happens before the
				// view model is tracked.
				viewModel.ShowDirectly.Action = new System.Action<ShowDirectlyCommand>(this.ShowDirectlyHandler);
            // The view model is listed only after its command is bound.
            this.GameHUDUIViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removed only after the base disposal has run, so it is still listed while that runs.
            this.GameHUDUIViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Command Handler
        /// </summary>
        public virtual void ShowDirectly(GameHUDUIViewModel viewModel) {
        }
        
        public virtual void ShowDirectlyHandler(ShowDirectlyCommand command) {
            // The as cast yields null for a sender of another type, so an override of ShowDirectly
            // must allow for null; the command object is not forwarded.
            this.ShowDirectly(command.Sender as GameHUDUIViewModel);
        }
    }
}
