/*
 * Registers journal popup view models with the injected manager when they are initialized and
 * drops them when they are disposed. Initialize casts the view model to JournalUIViewModel before
 * handing it on. CreateJournalUI produces new instances through the base Create under a random
 * GUID, and CreateEmpty supplies the blank instance bound to the EventAggregator.
 */
namespace Welravia {
    using System.Linq;
    
    public class JournalUIControllerBase : BasePopupUIController {
        
        /// <summary>
        /// This is resolved by name from the container. It has to be assigned before Initialize or
        /// DisposingViewModel run, since both call straight into it.
        /// </summary>
        [uFrame.IOC.Inject("JournalUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager JournalUIViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<JournalUIViewModel> JournalUIViewModels {
            get {
                // The result is recomputed on each enumeration and contains only
                // JournalUIViewModel entries.
                return JournalUIViewModelManager.OfType<JournalUIViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // If the view model is not a JournalUIViewModel, the cast throws before anything is
            // added to the manager.
            this.InitializeJournalUI(((JournalUIViewModel)(viewModel)));
        }
        
        // Use this to create a new JournalUIViewModel
        public virtual JournalUIViewModel CreateJournalUI() {
            return ((JournalUIViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new JournalUIViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeJournalUI(JournalUIViewModel viewModel) {
            JournalUIViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The base cleanup runs first, and only then is the entry taken out of the manager.
            JournalUIViewModelManager.Remove(viewModel);
        }
    }
}
