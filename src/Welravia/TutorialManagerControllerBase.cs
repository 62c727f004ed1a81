/*
 * Generated base of the tutorial manager's controller: it keeps TutorialManagerViewModels in their
 * manager; the view model has no commands.
 */
namespace Welravia
{
    public partial class TutorialManagerControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _TutorialManagerViewModelManager;

        [uFrame.IOC.Inject("TutorialManager")]
        public uFrame.MVVM.ViewModels.IViewModelManager TutorialManagerViewModelManager
        {
            get { return this._TutorialManagerViewModelManager; }
            set { this._TutorialManagerViewModelManager = value; }
        }

        public System.Collections.Generic.IEnumerable<TutorialManagerViewModel> TutorialManagerViewModels
        {
            get { return System.Linq.Enumerable.OfType<TutorialManagerViewModel>(this.TutorialManagerViewModelManager); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeTutorialManager(((TutorialManagerViewModel)(viewModel)));
        }

        public virtual TutorialManagerViewModel CreateTutorialManager()
        {
            return ((TutorialManagerViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new TutorialManagerViewModel(this.EventAggregator);
        }

        public virtual void InitializeTutorialManager(TutorialManagerViewModel viewModel)
        {
            this.TutorialManagerViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.TutorialManagerViewModelManager.Remove(viewModel);
        }
    }
}
