/*
 * Keeps journal item view models registered in an injected manager for as long as they live.
 * Initialize casts the view model and forwards it to InitializeLondonJournalItem, which adds it.
 * DisposingViewModel removes it after the base cleanup. CreateLondonJournalItem makes new
 * instances through Create with a random GUID, and CreateEmpty supplies a blank one bound to the
 * EventAggregator.
 */
namespace Welravia {
    using System.Linq;
    
    public class LondonJournalItemControllerBase : uFrame.MVVM.Controller {
        
        /// <summary>
        /// The container injects this by name. It must be present before the first view model is
        /// initialized, since registration calls it without a check.
        /// </summary>
        [uFrame.IOC.Inject("LondonJournalItem")]
        public uFrame.MVVM.ViewModels.IViewModelManager LondonJournalItemViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<LondonJournalItemViewModel> LondonJournalItemViewModels {
            get {
                // OfType re-evaluates on every enumeration and skips anything that is not a
                // LondonJournalItemViewModel.
                return LondonJournalItemViewModelManager.OfType<LondonJournalItemViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // Any other view model type makes this cast throw InvalidCastException.
            this.InitializeLondonJournalItem(((LondonJournalItemViewModel)(viewModel)));
        }
        
        // Use this to create a new LondonJournalItemViewModel
        public virtual LondonJournalItemViewModel CreateLondonJournalItem() {
            // A new GUID string is generated on each call, so identifiers do not repeat between
            // items.
            return ((LondonJournalItemViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new LondonJournalItemViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeLondonJournalItem(LondonJournalItemViewModel viewModel) {
            LondonJournalItemViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The base cleanup finishes before the item leaves the manager.
            LondonJournalItemViewModelManager.Remove(viewModel);
        }
    }
}
