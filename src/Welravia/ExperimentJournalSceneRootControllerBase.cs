/*
 * Keeps a registry of ExperimentJournalSceneRootViewModel instances in an injected manager.
 * CreateExperimentJournalSceneRoot asks the base Create for a view model under a new GUID string.
 * Initialize runs the base step first and then lets InitializeExperimentJournalSceneRoot add the
 * view model to the manager. DisposingViewModel runs the base step and then removes the view
 * model. Both the manager and LevelManager are filled by named injection, so these methods need
 * the container to have populated them first.
 */
namespace Welravia
{
    public partial class ExperimentJournalSceneRootControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _ExperimentJournalSceneRootViewModelManager;
        
        private LevelManagerViewModel _LevelManager;
        
        public ExperimentJournalSceneRootControllerBase()
        {
        }
        
        /// <summary>
        /// Resolved from the container by the name ExperimentJournalSceneRoot. It is null until
        /// injection runs, so the Add and Remove calls below would throw NullReferenceException
        /// before then.
        /// </summary>
        [uFrame.IOC.Inject("ExperimentJournalSceneRoot")]
        public uFrame.MVVM.ViewModels.IViewModelManager ExperimentJournalSceneRootViewModelManager
        {
            get
            {
                return this._ExperimentJournalSceneRootViewModelManager;
            }
            set
            {
                this._ExperimentJournalSceneRootViewModelManager = value;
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
        
        public System.Collections.Generic.IEnumerable<ExperimentJournalSceneRootViewModel> ExperimentJournalSceneRootViewModels
        {
            get
            {
                return System.Linq.Enumerable.OfType<ExperimentJournalSceneRootViewModel>(this.ExperimentJournalSceneRootViewModelManager);
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeExperimentJournalSceneRoot(((ExperimentJournalSceneRootViewModel)(viewModel)));
        }
        
        public virtual ExperimentJournalSceneRootViewModel CreateExperimentJournalSceneRoot()
        {
            // Each call uses a new GUID string as identifier, so each view model gets a distinct
            // id; the cast throws InvalidCastException if Create returns another type.
            return ((ExperimentJournalSceneRootViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new ExperimentJournalSceneRootViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeExperimentJournalSceneRoot(ExperimentJournalSceneRootViewModel viewModel)
        {
            this.ExperimentJournalSceneRootViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.ExperimentJournalSceneRootViewModelManager.Remove(viewModel);
        }
    }
}
