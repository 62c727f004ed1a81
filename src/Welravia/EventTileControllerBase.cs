/*
 * Generated base of the event tile's controller: it keeps EventTileViewModels in their manager; the
 * tile's setup is BaseEventTileController's.
 */
namespace Welravia
{
    public partial class EventTileControllerBase : BaseEventTileController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _EventTileViewModelManager;

        [uFrame.IOC.Inject("EventTile")]
        public uFrame.MVVM.ViewModels.IViewModelManager EventTileViewModelManager
        {
            get { return this._EventTileViewModelManager; }
            set { this._EventTileViewModelManager = value; }
        }

        public System.Collections.Generic.IEnumerable<EventTileViewModel> EventTileViewModels
        {
            get { return System.Linq.Enumerable.OfType<EventTileViewModel>(this.EventTileViewModelManager); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeEventTile(((EventTileViewModel)(viewModel)));
        }

        public virtual EventTileViewModel CreateEventTile()
        {
            return ((EventTileViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new EventTileViewModel(this.EventAggregator);
        }

        public virtual void InitializeEventTile(EventTileViewModel viewModel)
        {
            this.EventTileViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.EventTileViewModelManager.Remove(viewModel);
        }
    }
}
