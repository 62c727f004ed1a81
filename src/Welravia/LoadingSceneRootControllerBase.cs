/*
 * Builds on BaseLoadingSceneRootController and records each LoadingSceneRootViewModel in a manager
 * injected by name. CreateLoadingSceneRoot passes a new GUID identifier to the base Create.
 * Initialize runs the base step and then InitializeLoadingSceneRoot, which adds the view model to
 * the manager. DisposingViewModel runs the base step before removing the view model. CreateEmpty
 * returns a view model bound to the controller's event aggregator.
 */
namespace Welravia
{
    public partial class LoadingSceneRootControllerBase : BaseLoadingSceneRootController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _LoadingSceneRootViewModelManager;
        
        public LoadingSceneRootControllerBase()
        {
        }
        
        /// <summary>
        /// Injected under the name LoadingSceneRoot; the Add in InitializeLoadingSceneRoot and the
        /// Remove in DisposingViewModel both depend on it being set.
        /// </summary>
        [uFrame.IOC.Inject("LoadingSceneRoot")]
        public uFrame.MVVM.ViewModels.IViewModelManager LoadingSceneRootViewModelManager
        {
            get
            {
                return this._LoadingSceneRootViewModelManager;
            }
            set
            {
                this._LoadingSceneRootViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<LoadingSceneRootViewModel> LoadingSceneRootViewModels
        {
            get
            {
                return System.Linq.Enumerable.OfType<LoadingSceneRootViewModel>(this.LoadingSceneRootViewModelManager);
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // Throws InvalidCastException if the view model is not a LoadingSceneRootViewModel;
            // otherwise the view model is registered with the manager.
            this.InitializeLoadingSceneRoot(((LoadingSceneRootViewModel)(viewModel)));
        }
        
        public virtual LoadingSceneRootViewModel CreateLoadingSceneRoot()
        {
            return ((LoadingSceneRootViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new LoadingSceneRootViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeLoadingSceneRoot(LoadingSceneRootViewModel viewModel)
        {
            this.LoadingSceneRootViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.LoadingSceneRootViewModelManager.Remove(viewModel);
        }
    }
}
