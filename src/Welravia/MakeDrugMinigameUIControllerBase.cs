/*
 * Registers view models for the drug-making minigame popup with an injected manager and
 * unregisters them on disposal. Initialize casts the incoming view model and passes it to
 * InitializeMakeDrugMinigameUI. DisposingViewModel runs the base cleanup and then removes the
 * entry. CreateMakeDrugMinigameUI requests new instances from Create under a GUID identifier.
 * CreateEmpty constructs the blank instance with the EventAggregator.
 */
namespace Welravia {
    using System.Linq;
    
    public class MakeDrugMinigameUIControllerBase : BasePopupUIController {
        
        /// <summary>
        /// The manager is supplied by name through injection. If it is missing, both registration
        /// and removal throw a null reference.
        /// </summary>
        [uFrame.IOC.Inject("MakeDrugMinigameUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager MakeDrugMinigameUIViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<MakeDrugMinigameUIViewModel> MakeDrugMinigameUIViewModels {
            get {
                // The sequence is filtered lazily, so it always mirrors the manager's current
                // contents.
                return MakeDrugMinigameUIViewModelManager.OfType<MakeDrugMinigameUIViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws for a view model of any other type, and nothing is then added.
            this.InitializeMakeDrugMinigameUI(((MakeDrugMinigameUIViewModel)(viewModel)));
        }
        
        // Use this to create a new MakeDrugMinigameUIViewModel
        public virtual MakeDrugMinigameUIViewModel CreateMakeDrugMinigameUI() {
            // Each created view model gets its own GUID-based identifier.
            return ((MakeDrugMinigameUIViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new MakeDrugMinigameUIViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeMakeDrugMinigameUI(MakeDrugMinigameUIViewModel viewModel) {
            MakeDrugMinigameUIViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removal follows the base call, so the entry is still enumerable while base cleanup
            // executes.
            MakeDrugMinigameUIViewModelManager.Remove(viewModel);
        }
    }
}
