/*
 * Extends BaseNPCController with a manager of NPCViewModel instances injected under the name NPC.
 * CreateNPC requests a view model under a new GUID identifier. Initialize runs the base step,
 * casts the view model and adds it through InitializeNPC. DisposingViewModel undoes that addition
 * after the base disposal step.
 */
namespace Welravia
{
    public partial class NPCControllerBase : BaseNPCController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _NPCViewModelManager;
        
        public NPCControllerBase()
        {
        }
        
        [uFrame.IOC.Inject("NPC")]
        public uFrame.MVVM.ViewModels.IViewModelManager NPCViewModelManager
        {
            get
            {
                return this._NPCViewModelManager;
            }
            set
            {
                this._NPCViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<NPCViewModel> NPCViewModels
        {
            get
            {
                return System.Linq.Enumerable.OfType<NPCViewModel>(this.NPCViewModelManager);
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any view model that is not an NPCViewModel.
            this.InitializeNPC(((NPCViewModel)(viewModel)));
        }
        
        public virtual NPCViewModel CreateNPC()
        {
            return ((NPCViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new NPCViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeNPC(NPCViewModel viewModel)
        {
            this.NPCViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removal follows the base disposal step, so the view model is still listed in
            // NPCViewModels while the base runs.
            this.NPCViewModelManager.Remove(viewModel);
        }
    }
}
