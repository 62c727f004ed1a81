/*
 * Extends BaseLevelManagerController to keep every LevelManagerViewModel it initializes in a
 * manager injected under the name LevelManager. Initialize lets the base run first, then casts the
 * view model and adds it through InitializeLevelManager. DisposingViewModel runs the base step and
 * then removes the view model. CreateLevelManager asks Create for a view model under a new GUID
 * identifier.
 */
namespace Welravia
{
    public partial class LevelManagerControllerBase : BaseLevelManagerController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _LevelManagerViewModelManager;
        
        public LevelManagerControllerBase()
        {
        }
        
        [uFrame.IOC.Inject("LevelManager")]
        public uFrame.MVVM.ViewModels.IViewModelManager LevelManagerViewModelManager
        {
            get
            {
                return this._LevelManagerViewModelManager;
            }
            set
            {
                this._LevelManagerViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<LevelManagerViewModel> LevelManagerViewModels
        {
            get
            {
                // Deferred filter over the manager: entries that are not LevelManagerViewModel are
                // skipped, and a null manager makes OfType throw ArgumentNullException.
                return System.Linq.Enumerable.OfType<LevelManagerViewModel>(this.LevelManagerViewModelManager);
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeLevelManager(((LevelManagerViewModel)(viewModel)));
        }
        
        public virtual LevelManagerViewModel CreateLevelManager()
        {
            return ((LevelManagerViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new LevelManagerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeLevelManager(LevelManagerViewModel viewModel)
        {
            // An override of this that skips the base call leaves the view model out of the
            // manager, and LevelManagerViewModels will not list it.
            this.LevelManagerViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.LevelManagerViewModelManager.Remove(viewModel);
        }
    }
}
