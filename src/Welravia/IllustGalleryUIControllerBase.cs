/*
 * Keeps a registry of gallery view models in step with their lifetime. Initialize casts the
 * incoming view model and hands it to InitializeIllustGalleryUI, which adds it to the injected
 * manager. DisposingViewModel removes it again after the base cleanup. CreateEmpty builds a blank
 * instance tied to the shared EventAggregator.
 */
namespace Welravia {
    using System.Linq;
    
    public class IllustGalleryUIControllerBase : BaseIllustGalleryUIController {
        
        /// <summary>
        /// The container fills this by the name given. It must be set before any view model is
        /// initialized or disposed, or Add and Remove throw on a null manager.
        /// </summary>
        [uFrame.IOC.Inject("IllustGalleryUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager IllustGalleryUIViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<IllustGalleryUIViewModel> IllustGalleryUIViewModels {
            get {
                // OfType is lazy, so every enumeration reflects the manager's current contents and
                // skips entries of other types.
                return IllustGalleryUIViewModelManager.OfType<IllustGalleryUIViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // This is a direct cast, so a view model of any other type throws InvalidCastException
            // instead of being registered.
            this.InitializeIllustGalleryUI(((IllustGalleryUIViewModel)(viewModel)));
        }
        
        // Use this to create a new IllustGalleryUIViewModel
        public virtual IllustGalleryUIViewModel CreateIllustGalleryUI() {
            // A fresh GUID string is passed as the identifier, so each call gets a distinct one.
            return ((IllustGalleryUIViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new IllustGalleryUIViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeIllustGalleryUI(IllustGalleryUIViewModel viewModel) {
            IllustGalleryUIViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removal comes after the base call, so the view model is still listed in
            // IllustGalleryUIViewModels while the base cleanup runs.
            IllustGalleryUIViewModelManager.Remove(viewModel);
        }
    }
}
