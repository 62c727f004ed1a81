/*
 * Extends BasePlayerController and keeps every PlayerViewModel it initializes in a manager
 * injected under the name Player. CreatePlayer obtains a view model from Create under a new GUID
 * identifier. Initialize runs the base step and then InitializePlayer, which adds the view model
 * to the manager. DisposingViewModel removes it after the base step.
 */
namespace Welravia
{
    public partial class PlayerControllerBase : BasePlayerController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _PlayerViewModelManager;
        
        public PlayerControllerBase()
        {
        }
        
        /// <summary>
        /// Set by the container from the manager named Player; it is null until then, so the Add
        /// and Remove calls would fail before injection.
        /// </summary>
        [uFrame.IOC.Inject("Player")]
        public uFrame.MVVM.ViewModels.IViewModelManager PlayerViewModelManager
        {
            get
            {
                return this._PlayerViewModelManager;
            }
            set
            {
                this._PlayerViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<PlayerViewModel> PlayerViewModels
        {
            get
            {
                return System.Linq.Enumerable.OfType<PlayerViewModel>(this.PlayerViewModelManager);
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializePlayer(((PlayerViewModel)(viewModel)));
        }
        
        public virtual PlayerViewModel CreatePlayer()
        {
            // Each call gets a distinct GUID identifier; the cast throws InvalidCastException if
            // Create returns a non-Player view model.
            return ((PlayerViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new PlayerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializePlayer(PlayerViewModel viewModel)
        {
            this.PlayerViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.PlayerViewModelManager.Remove(viewModel);
        }
    }
}
