/*
 * Tracks message piece view models in an injected manager; it binds no commands and builds on
 * BaseGameMessagePieceController. Initialize casts each new view model and adds it, and
 * DisposingViewModel removes it after the base disposal. GameMessagePieceViewModels lists the
 * pieces currently alive.
 */
using System;
using System.Collections.Generic; 
using System.Linq;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;


namespace Welravia { 
    /// <summary>
    /// This class is a generated base class for Welravia:GameMessagePieceController.
    /// 
    /// </summary>
    public class GameMessagePieceControllerBase : BaseGameMessagePieceController {
        
        /// <summary>
        /// Null until injection; adding, removing and listing all go through it.
        /// </summary>
        private IViewModelManager _GameMessagePieceViewModelManager;
        
        public GameMessagePieceControllerBase() : 
                base() {
        }
        
        /// <summary>
        /// Constructor dependency.
        /// </summary>
        [Inject("GameMessagePiece")]
        public IViewModelManager GameMessagePieceViewModelManager {
            // Filled by injection under the "GameMessagePiece" key.
            get {
                return _GameMessagePieceViewModelManager;
            }
            set {
                _GameMessagePieceViewModelManager = value;
            }
        }
        
        public IEnumerable<GameMessagePieceViewModel> GameMessagePieceViewModels {
            get {
                // Lazy and re-read on each enumeration; entries of other types are skipped, and it
                // throws ArgumentNullException before injection.
                return this.GameMessagePieceViewModelManager.OfType<GameMessagePieceViewModel>();
            }
        }
        
        /// <summary>
        /// Gets fired once the dependency properties are injected.
        /// </summary>
        public override void Setup() {
            base.Setup();
        }
        
        /// <summary>
        /// Gets called when a new viewmodel has been created (aka when an entity is created)
        /// </summary>
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // A view model of another type makes the cast throw before it is tracked.
            this.InitializeGameMessagePiece(((GameMessagePieceViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Creates a new GameMessagePieceViewModel instance.
        /// </summary>
        public virtual GameMessagePieceViewModel CreateGameMessagePiece() {
            // Each call uses a new GUID string as the identifier; the cast throws if Create
            // returns another type.
            return ((GameMessagePieceViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // Hands the controller's EventAggregator to the new piece.
            return new GameMessagePieceViewModel(EventAggregator);
        }

        /// <summary>
        /// Binds the commands methods
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeGameMessagePiece(GameMessagePieceViewModel viewModel) {
            // Adding to the manager is the only setup, since there are no commands.
            this.GameMessagePieceViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The base disposal runs first, with the piece still listed, and only then is it
            // removed.
            this.GameMessagePieceViewModelManager.Remove(viewModel);
        }
        

    }
}
