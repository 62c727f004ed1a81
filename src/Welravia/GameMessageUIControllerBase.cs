/*
 * Tracks message screen view models in an injected manager on top of BaseGameMessageUIController,
 * with no commands of its own. Initialize casts each new view model and adds it, and
 * DisposingViewModel removes it once the base class has disposed it. GameMessageUIViewModels shows
 * the message screens currently tracked.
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
    /// This class is a generated base class for Welravia:GameMessageUIController.
    /// 
    /// </summary>
    public class GameMessageUIControllerBase : BaseGameMessageUIController {
        
        /// <summary>
        /// Stays null until injection; every tracking call reads it.
        /// </summary>
        private IViewModelManager _GameMessageUIViewModelManager;
        
        public GameMessageUIControllerBase() : 
                base() {
        }
        
        /// <summary>
        /// Constructor dependency.
        /// </summary>
        [Inject("GameMessageUI")]
        public IViewModelManager GameMessageUIViewModelManager {
            // Filled by injection under the "GameMessageUI" key.
            get {
                return _GameMessageUIViewModelManager;
            }
            set {
                _GameMessageUIViewModelManager = value;
            }
        }
        
        public IEnumerable<GameMessageUIViewModel> GameMessageUIViewModels {
            get {
                // Evaluated lazily on each enumeration, skipping entries of other types; throws
                // while the manager is null.
                return this.GameMessageUIViewModelManager.OfType<GameMessageUIViewModel>();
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
            // The cast throws for another view model type, so that view model is never tracked.
            this.InitializeGameMessageUI(((GameMessageUIViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Creates a new GameMessageUIViewModel instance.
        /// </summary>
        public virtual GameMessageUIViewModel CreateGameMessageUI() {
            // A new GUID string serves as the identifier; the cast fails if Create yields another
            // type.
            return ((GameMessageUIViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The new view model shares the controller's EventAggregator.
            return new GameMessageUIViewModel(EventAggregator);
        }

        /// <summary>
        /// Binds the commands methods
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeGameMessageUI(GameMessageUIViewModel viewModel) {
            // Tracking is the only setup, because this screen binds no commands.
            this.GameMessageUIViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removal comes after the base disposal, so the view model stays listed while that
            // runs.
            this.GameMessageUIViewModelManager.Remove(viewModel);
        }
        

    }
}
