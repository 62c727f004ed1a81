/*
 * Extends BasePortalController with a manager of PortalViewModel instances injected under the name
 * Portal. CreatePortal obtains a view model under a new GUID identifier. Initialize runs the base
 * step, casts the view model and adds it through InitializePortal. DisposingViewModel removes it
 * after the base disposal step.
 */
namespace Welravia
{
    public partial class PortalControllerBase : BasePortalController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _PortalViewModelManager;
        
        public PortalControllerBase()
        {
        }
        
        /// <summary>
        /// Filled by the container from the manager named Portal; until then it is null, and
        /// PortalViewModels would throw ArgumentNullException.
        /// </summary>
        [uFrame.IOC.Inject("Portal")]
        public uFrame.MVVM.ViewModels.IViewModelManager PortalViewModelManager
        {
            get
            {
                return this._PortalViewModelManager;
            }
            set
            {
                this._PortalViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<PortalViewModel> PortalViewModels
        {
            get
            {
                return System.Linq.Enumerable.OfType<PortalViewModel>(this.PortalViewModelManager);
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializePortal(((PortalViewModel)(viewModel)));
        }
        
        public virtual PortalViewModel CreatePortal()
        {
            return ((PortalViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new PortalViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// An override of this that skips the base call leaves the portal out of the manager and
        /// out of PortalViewModels.
        /// </summary>
        public virtual void InitializePortal(PortalViewModel viewModel)
        {
            this.PortalViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.PortalViewModelManager.Remove(viewModel);
        }
    }
}
