/*
 * Tracks map piece view models and sends their select command to an overridable hook.
 * InitializeMapPiece binds SelectMapPiece to SelectMapPieceHandler and then adds the view model to
 * the injected manager. The handler casts command.Sender back to MapPieceViewModel and calls
 * SelectMapPiece, which is empty here. DisposingViewModel removes the view model after the base
 * cleanup.
 */
namespace Welravia {
    using System.Linq;
    
    public class MapPieceControllerBase : uFrame.MVVM.Controller {
        
        /// <summary>
        /// This is injected under the name shown. It must be set before Initialize or
        /// DisposingViewModel runs.
        /// </summary>
        [uFrame.IOC.Inject("MapPiece")]
        public uFrame.MVVM.ViewModels.IViewModelManager MapPieceViewModelManager {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<MapPieceViewModel> MapPieceViewModels {
            get {
                // Lazily filtered, so newly added pieces show up on the next enumeration.
                return MapPieceViewModelManager.OfType<MapPieceViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        // Initialize a viewModel that was provided externally.
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // A direct cast, so a view model of another type throws before the command is bound.
            this.InitializeMapPiece(((MapPieceViewModel)(viewModel)));
        }
        
        // Use this to create a new MapPieceViewModel
        public virtual MapPieceViewModel CreateMapPiece() {
            return ((MapPieceViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new MapPieceViewModel(EventAggregator);
        }
        
        // Called when a viewModel is created (and when one is loaded).
        public virtual void InitializeMapPiece(MapPieceViewModel viewModel) {
            // The command is bound before registration, so any piece found through the manager can
            // already be selected. Executing SelectMapPiece leads to SelectMapPieceHandler, then
            // to SelectMapPiece with the sending piece.
            viewModel.SelectMapPiece.Action = new System.Action<SelectMapPieceCommand>(this.SelectMapPieceHandler);
            MapPieceViewModelManager.Add(viewModel);
        }
        
        // Called when the viewmodel is destroyed.
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            MapPieceViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// The hook is empty, so selecting a piece has no effect unless a subclass overrides this.
        /// </summary>
        public virtual void SelectMapPiece(MapPieceViewModel viewModel) {
        }
        
        public virtual void SelectMapPieceHandler(SelectMapPieceCommand command) {
            // If Sender is not a MapPieceViewModel, the as cast gives null and the hook receives
            // null.
            this.SelectMapPiece((command.Sender as MapPieceViewModel));
        }
    }
}
