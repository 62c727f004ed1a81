/*
 * Tracks every EndingViewModel this controller creates or initializes in a manager supplied by the
 * container. CreateEnding makes a view model under a fresh GUID identifier. Initialize casts the
 * view model and hands it to InitializeEnding, which adds it to the manager. DisposingViewModel
 * removes it again. The manager must be injected before any of these run.
 */
namespace Welravia
{
    public partial class EndingControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _EndingViewModelManager;
        
        private LevelManagerViewModel _LevelManager;
        
        public EndingControllerBase()
        {
        }
        
        /// <summary>
        /// The container fills this with the manager registered under the name Ending; it stays
        /// null until then.
        /// </summary>
        [uFrame.IOC.Inject("Ending")]
        public uFrame.MVVM.ViewModels.IViewModelManager EndingViewModelManager
        {
            get
            {
                return this._EndingViewModelManager;
            }
            set
            {
                this._EndingViewModelManager = value;
            }
        }
        
        [uFrame.IOC.Inject("LevelManager")]
        public LevelManagerViewModel LevelManager
        {
            get
            {
                return this._LevelManager;
            }
            set
            {
                this._LevelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<EndingViewModel> EndingViewModels
        {
            get
            {
                // OfType skips any manager entry that is not an EndingViewModel; if no manager was
                // injected, OfType throws ArgumentNullException.
                return System.Linq.Enumerable.OfType<EndingViewModel>(this.EndingViewModelManager);
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException if a view model of another type reaches this
            // controller.
            this.InitializeEnding(((EndingViewModel)(viewModel)));
        }
        
        public virtual EndingViewModel CreateEnding()
        {
            return ((EndingViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new EndingViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeEnding(EndingViewModel viewModel)
        {
            this.EndingViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.EndingViewModelManager.Remove(viewModel);
        }
    }
}
