/*
 * Generated base of the event tile's controller: it keeps EventTileViewModels in their manager; the
 * tile's setup is BaseEventTileController's.
 */
namespace Welravia
{
    public class EventTileControllerBase : BaseEventTileController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _EventTileViewModelManager;

        [uFrame.IOC.Inject("EventTile")]
        public uFrame.MVVM.ViewModels.IViewModelManager EventTileViewModelManager
        {
            get { return this._EventTileViewModelManager; }
            set { this._EventTileViewModelManager = value; }
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeEventTile(((EventTileViewModel)(viewModel)));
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
