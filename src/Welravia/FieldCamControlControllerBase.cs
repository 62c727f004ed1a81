/*
 * Generated base of the field camera's controller: it keeps FieldCamControlViewModels in their
 * manager; the view model has no commands.
 */
namespace Welravia
{
    public class FieldCamControlControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _FieldCamControlViewModelManager;

        [uFrame.IOC.Inject("FieldCamControl")]
        public uFrame.MVVM.ViewModels.IViewModelManager FieldCamControlViewModelManager
        {
            get { return this._FieldCamControlViewModelManager; }
            set { this._FieldCamControlViewModelManager = value; }
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeFieldCamControl(((FieldCamControlViewModel)(viewModel)));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new FieldCamControlViewModel(this.EventAggregator);
        }

        public virtual void InitializeFieldCamControl(FieldCamControlViewModel viewModel)
        {
            this.FieldCamControlViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.FieldCamControlViewModelManager.Remove(viewModel);
        }
    }
}
