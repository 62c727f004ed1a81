/*
 * Keeps puzzle minigame popup view models in an injected manager for their lifetime. Initialize
 * casts the view model and forwards it to InitializePuzzleMinigameUI, which adds it.
 * DisposingViewModel removes it once the base cleanup is done. CreatePuzzleMinigameUI produces new
 * instances through Create under a GUID identifier. CreateEmpty supplies a blank one tied to the
 * EventAggregator.
 */
namespace Welravia {
    using System.Linq;
    
    public class PuzzleMinigameUIControllerBase : BasePopupUIController {
        
        /// <summary>
        /// The manager is resolved by name from the container. It must exist before any view model
        /// is initialized, as registration uses it unchecked.
        /// </summary>
        [uFrame.IOC.Inject("PuzzleMinigameUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager PuzzleMinigameUIViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<PuzzleMinigameUIViewModel> PuzzleMinigameUIViewModels {
            get {
                // Each enumeration re-reads the manager and yields only PuzzleMinigameUIViewModel
                // items.
                return PuzzleMinigameUIViewModelManager.OfType<PuzzleMinigameUIViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // A view model of another type makes this cast throw, and nothing is then added.
            this.InitializePuzzleMinigameUI(((PuzzleMinigameUIViewModel)(viewModel)));
        }
        
        // Use this to create a new PuzzleMinigameUIViewModel
        public virtual PuzzleMinigameUIViewModel CreatePuzzleMinigameUI() {
            // Every call gets a new GUID string, so no two created view models share an
            // identifier.
            return ((PuzzleMinigameUIViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new PuzzleMinigameUIViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializePuzzleMinigameUI(PuzzleMinigameUIViewModel viewModel) {
            PuzzleMinigameUIViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The base cleanup runs before the view model leaves the manager.
            PuzzleMinigameUIViewModelManager.Remove(viewModel);
        }
    }
}
