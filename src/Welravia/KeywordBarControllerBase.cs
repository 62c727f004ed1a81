/*
 * Tracks keyword bar view models in a manager supplied by the container, adding each one as it is
 * initialized and removing it as it is disposed. This controller derives straight from the uFrame
 * Controller rather than from a popup or UI base. Initialize casts and forwards to the overridable
 * InitializeKeywordBar. CreateKeywordBar obtains new instances through Create with a GUID
 * identifier.
 */
namespace Welravia {
    using System.Linq;
    
    public class KeywordBarControllerBase : uFrame.MVVM.Controller {
        
        /// <summary>
        /// The injected manager holds the shared list of keyword bar view models. If injection has
        /// not happened, Add and Remove fail with a null reference.
        /// </summary>
        [uFrame.IOC.Inject("KeywordBar")]
        public uFrame.MVVM.ViewModels.IViewModelManager KeywordBarViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<KeywordBarViewModel> KeywordBarViewModels {
            get {
                // OfType filters lazily, so callers see additions and removals made after they
                // obtained the sequence.
                return KeywordBarViewModelManager.OfType<KeywordBarViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any view model that is not a
            // KeywordBarViewModel.
            this.InitializeKeywordBar(((KeywordBarViewModel)(viewModel)));
        }
        
        // Use this to create a new KeywordBarViewModel
        public virtual KeywordBarViewModel CreateKeywordBar() {
            return ((KeywordBarViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            // A new instance is always built on this controller's EventAggregator.
            return new KeywordBarViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeKeywordBar(KeywordBarViewModel viewModel) {
            KeywordBarViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The manager entry is removed only after base.DisposingViewModel returns.
            KeywordBarViewModelManager.Remove(viewModel);
        }
    }
}
