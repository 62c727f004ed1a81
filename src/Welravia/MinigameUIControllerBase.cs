/*
 * Keeps minigame view models registered in an injected manager from initialization until disposal.
 * It derives from BaseUIController rather than the popup base used by the specific minigame
 * screens. Initialize casts and forwards to InitializeMinigameUI, which adds the view model.
 * DisposingViewModel removes it after the base cleanup. CreateMinigameUI builds new instances
 * through Create under a GUID identifier.
 */
namespace Welravia {
    using System.Linq;
    
    public class MinigameUIControllerBase : BaseUIController {
        
        /// <summary>
        /// The container injects this by name. It must be set before any view model is initialized
        /// or disposed.
        /// </summary>
        [uFrame.IOC.Inject("MinigameUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager MinigameUIViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<MinigameUIViewModel> MinigameUIViewModels {
            get {
                // OfType is lazy and skips entries that are not MinigameUIViewModel.
                return MinigameUIViewModelManager.OfType<MinigameUIViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // Any other view model type makes this cast throw, so it is never registered.
            this.InitializeMinigameUI(((MinigameUIViewModel)(viewModel)));
        }
        
        // Use this to create a new MinigameUIViewModel
        public virtual MinigameUIViewModel CreateMinigameUI() {
            // The GUID string gives each new view model a distinct identifier.
            return ((MinigameUIViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new MinigameUIViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeMinigameUI(MinigameUIViewModel viewModel) {
            MinigameUIViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The entry stays in the manager until the base cleanup has run.
            MinigameUIViewModelManager.Remove(viewModel);
        }
    }
}
