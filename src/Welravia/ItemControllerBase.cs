/*
 * Maintains the set of ItemViewModel instances in a manager injected under the name Item, building
 * on BaseItemController. Initialize casts the view model and passes it to InitializeItem, which
 * adds it to the manager. DisposingViewModel lets the base run first and then removes the view
 * model. CreateEmpty supplies a fresh ItemViewModel wired to the controller's event aggregator.
 */
namespace Welravia
{
    public partial class ItemControllerBase : BaseItemController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _ItemViewModelManager;
        
        public ItemControllerBase()
        {
        }
        
        [uFrame.IOC.Inject("Item")]
        public uFrame.MVVM.ViewModels.IViewModelManager ItemViewModelManager
        {
            get
            {
                return this._ItemViewModelManager;
            }
            set
            {
                this._ItemViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<ItemViewModel> ItemViewModels
        {
            get
            {
                // Lazily filters the manager down to ItemViewModel entries; each enumeration
                // reflects the manager's contents at that moment.
                return System.Linq.Enumerable.OfType<ItemViewModel>(this.ItemViewModelManager);
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeItem(((ItemViewModel)(viewModel)));
        }
        
        public virtual ItemViewModel CreateItem()
        {
            // Uses a new GUID string as the identifier so each created item is distinct.
            return ((ItemViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new ItemViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeItem(ItemViewModel viewModel)
        {
            this.ItemViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.ItemViewModelManager.Remove(viewModel);
        }
    }
}
