/*
 * Registers pause popup view models with an injected manager and removes them when they are
 * disposed. Initialize casts the view model to PauseUIViewModel and hands it to InitializePauseUI,
 * which adds it. CreatePauseUI creates new instances through Create with a random GUID.
 * CreateEmpty builds the blank instance bound to the EventAggregator.
 */
namespace Welravia {
    using System.Linq;
    
    public class PauseUIControllerBase : BasePopupUIController {
        
        /// <summary>
        /// Injected by name. Add and Remove below throw if this has not been set.
        /// </summary>
        [uFrame.IOC.Inject("PauseUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager PauseUIViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<PauseUIViewModel> PauseUIViewModels {
            get {
                // Filtered lazily, so it reflects the manager each time it is enumerated.
                return PauseUIViewModelManager.OfType<PauseUIViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any view model that is not a
            // PauseUIViewModel.
            this.InitializePauseUI(((PauseUIViewModel)(viewModel)));
        }
        
        // Use this to create a new PauseUIViewModel
        public virtual PauseUIViewModel CreatePauseUI() {
            // A fresh GUID is generated per call, so each pause view model has its own identifier.
            return ((PauseUIViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new PauseUIViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializePauseUI(PauseUIViewModel viewModel) {
            PauseUIViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removal happens only after base.DisposingViewModel has returned.
            PauseUIViewModelManager.Remove(viewModel);
        }
    }
}
