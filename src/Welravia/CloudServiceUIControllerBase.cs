/*
 * Generated controller of the cloud-save popup: binds its four commands to overridable hooks.
 */
namespace Welravia
{
    public class CloudServiceUIControllerBase : BasePopupUIController
    {
        [uFrame.IOC.Inject("CloudServiceUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager CloudServiceUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeCloudServiceUI((CloudServiceUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new CloudServiceUIViewModel(EventAggregator);
        }

        public virtual void InitializeCloudServiceUI(CloudServiceUIViewModel viewModel)
        {
            viewModel.Synchronise.Action = new System.Action<SynchroniseCommand>(this.SynchroniseHandler);
            viewModel.DeleteInCloud.Action = new System.Action<DeleteInCloudCommand>(this.DeleteInCloudHandler);
            viewModel.BackupToCloud.Action = new System.Action<BackupToCloudCommand>(this.BackupToCloudHandler);
            viewModel.RestoreFromCloud.Action = new System.Action<RestoreFromCloudCommand>(this.RestoreFromCloudHandler);
            CloudServiceUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            CloudServiceUIViewModelManager.Remove(viewModel);
        }

        public virtual void Synchronise(CloudServiceUIViewModel viewModel, SyncMode arg)
        {
        }

        public virtual void SynchroniseHandler(SynchroniseCommand command)
        {
            this.Synchronise(command.Sender as CloudServiceUIViewModel, command.Argument);
        }

        public virtual void DeleteInCloud(CloudServiceUIViewModel viewModel)
        {
        }

        public virtual void DeleteInCloudHandler(DeleteInCloudCommand command)
        {
            this.DeleteInCloud(command.Sender as CloudServiceUIViewModel);
        }

        public virtual void BackupToCloud(CloudServiceUIViewModel viewModel)
        {
        }

        public virtual void BackupToCloudHandler(BackupToCloudCommand command)
        {
            this.BackupToCloud(command.Sender as CloudServiceUIViewModel);
        }

        public virtual void RestoreFromCloud(CloudServiceUIViewModel viewModel)
        {
        }

        public virtual void RestoreFromCloudHandler(RestoreFromCloudCommand command)
        {
            this.RestoreFromCloud(command.Sender as CloudServiceUIViewModel);
        }
    }
}
