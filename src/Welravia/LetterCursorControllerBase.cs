/*
 * Maintains the set of letter cursor view models through an injected manager. Initialize casts the
 * supplied view model and passes it to InitializeLetterCursor, which registers it.
 * DisposingViewModel unregisters it after the base cleanup. New instances come from
 * CreateLetterCursor, which calls Create with a GUID string; CreateEmpty gives the blank object
 * tied to the EventAggregator.
 */
namespace Welravia {
    using System.Linq;
    
    public class LetterCursorControllerBase : uFrame.MVVM.Controller {
        
        /// <summary>
        /// The value is injected under the name shown. Every add and remove below goes through it,
        /// so it must be non-null by the time view models arrive.
        /// </summary>
        [uFrame.IOC.Inject("LetterCursor")]
        public uFrame.MVVM.ViewModels.IViewModelManager LetterCursorViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<LetterCursorViewModel> LetterCursorViewModels {
            get {
                // Each enumeration re-reads the manager and yields only LetterCursorViewModel
                // items.
                return LetterCursorViewModelManager.OfType<LetterCursorViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // A view model of a different type makes this cast throw, so nothing is registered for
            // it.
            this.InitializeLetterCursor(((LetterCursorViewModel)(viewModel)));
        }
        
        // Use this to create a new LetterCursorViewModel
        public virtual LetterCursorViewModel CreateLetterCursor() {
            // The GUID string makes every created view model's identifier distinct.
            return ((LetterCursorViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new LetterCursorViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeLetterCursor(LetterCursorViewModel viewModel) {
            LetterCursorViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // This runs after the base cleanup, so the view model remains visible in
            // LetterCursorViewModels during that cleanup.
            LetterCursorViewModelManager.Remove(viewModel);
        }
    }
}
