/*
 * Generated view base of the cloud-save popup: sends BackupToCloud and RestoreFromCloud.
 */

namespace Welravia
{
    public class CloudServiceUIViewBase : BasePopupUIView
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public SyncResult _SyncResult;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public SyncMode _SyncMode;

        public override System.Type ViewModelType
        {
            get { return typeof(CloudServiceUIViewModel); }
        }

        public CloudServiceUIViewModel CloudServiceUI
        {
            get { return (CloudServiceUIViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            var typedModel = (CloudServiceUIViewModel)model;
            typedModel.SyncResult = _SyncResult;
            typedModel.SyncMode = _SyncMode;
        }

        public virtual void ExecuteBackupToCloud()
        {
            var command = new BackupToCloudCommand();
            command.Sender = CloudServiceUI;
            CloudServiceUI.BackupToCloud.OnNext(command);
        }

        public virtual void ExecuteRestoreFromCloud()
        {
            var command = new RestoreFromCloudCommand();
            command.Sender = CloudServiceUI;
            CloudServiceUI.RestoreFromCloud.OnNext(command);
        }
    }
}
