/*
 * Manages map popup view models and routes their map piece setup command to an overridable hook.
 * InitializeMapUI binds SetupMapPiece to SetupMapPieceHandler before adding the view model to the
 * injected manager. The handler recovers the view model from command.Sender and calls
 * SetupMapPiece, which does nothing here. Disposal runs the base cleanup and then removes the
 * registration.
 */
namespace Welravia {
    using System.Linq;
    
    public class MapUIControllerBase : BasePopupUIController {
        
        /// <summary>
        /// Resolved by name through injection. Initialization and disposal call it directly, so it
        /// has to be set first.
        /// </summary>
        [uFrame.IOC.Inject("MapUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager MapUIViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<MapUIViewModel> MapUIViewModels {
            get {
                // Each enumeration re-reads the manager and returns only MapUIViewModel entries.
                return MapUIViewModelManager.OfType<MapUIViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type.
            this.InitializeMapUI(((MapUIViewModel)(viewModel)));
        }
        
        // Use this to create a new MapUIViewModel
        public virtual MapUIViewModel CreateMapUI() {
            return ((MapUIViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new MapUIViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeMapUI(MapUIViewModel viewModel) {
            // Binding happens before Add, so the command already works once the view model is
            // reachable through the manager.
            viewModel.SetupMapPiece.Action = new System.Action<SetupMapPieceCommand>(this.SetupMapPieceHandler);
            MapUIViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            MapUIViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Empty here. Setup requests are accepted but do nothing until this is overridden.
        /// </summary>
        public virtual void SetupMapPiece(MapUIViewModel viewModel) {
        }
        
        public virtual void SetupMapPieceHandler(SetupMapPieceCommand command) {
            // The as cast turns a sender of another type into null, which is then passed to the
            // hook.
            this.SetupMapPiece((command.Sender as MapUIViewModel));
        }
    }
}
