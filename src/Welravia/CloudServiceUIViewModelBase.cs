/*
 * View-model base for the cloud popup, holding two observable properties, SyncResult and SyncMode,
 * plus four command signals. Bind must run first, because it creates every signal and property
 * object that the plain accessors and Execute methods dereference. Each Execute method wraps its
 * argument in a new command and pushes it through the matching signal; CloudServiceUIController
 * calls ExecuteSynchronise at the end of backup and delete. Read and Write persist both properties
 * as integer enum values, and the Fill methods register the commands and properties by name.
 */
using System.Collections.Generic;

using uFrame.MVVM.ViewModels;
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.Serialization;
using uFrame.Attributes;

namespace Welravia
{
#pragma warning disable 67
    
    public class CloudServiceUIViewModelBase : BasePopupUIViewModel {
        
        /// <summary>
        /// Backing observables and signals stay null until Bind creates them.
        /// </summary>
        private P<SyncResult> _SyncResultProperty;
        
        private P<SyncMode> _SyncModeProperty;
        
        private Signal<SynchroniseCommand> _Synchronise;
        
        private Signal<DeleteInCloudCommand> _DeleteInCloud;
        
        private Signal<BackupToCloudCommand> _BackupToCloud;
        
        private Signal<RestoreFromCloudCommand> _RestoreFromCloud;
        
        public CloudServiceUIViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual P<SyncResult> SyncResultProperty {
            get {
                return this._SyncResultProperty;
            }
            set {
                this._SyncResultProperty = value;
            }
        }
        
        public virtual P<SyncMode> SyncModeProperty {
            get {
                return this._SyncModeProperty;
            }
            set {
                this._SyncModeProperty = value;
            }
        }
        
        /// <summary>
        /// Reads and writes go through SyncResultProperty.Value, so use before Bind throws
        /// NullReferenceException; the same holds for SyncMode.
        /// </summary>
        public virtual SyncResult SyncResult {
            get {
                return this.SyncResultProperty.Value;
            }
            set {
                this.SyncResultProperty.Value = value;
            }
        }
        
        public virtual SyncMode SyncMode {
            get {
                return this.SyncModeProperty.Value;
            }
            set {
                this.SyncModeProperty.Value = value;
            }
        }
        
        public virtual Signal<SynchroniseCommand> Synchronise {
            get {
                return this._Synchronise;
            }
            set {
                this._Synchronise = value;
            }
        }
        
        public virtual Signal<DeleteInCloudCommand> DeleteInCloud {
            get {
                return this._DeleteInCloud;
            }
            set {
                this._DeleteInCloud = value;
            }
        }
        
        public virtual Signal<BackupToCloudCommand> BackupToCloud {
            get {
                return this._BackupToCloud;
            }
            set {
                this._BackupToCloud = value;
            }
        }
        
        public virtual Signal<RestoreFromCloudCommand> RestoreFromCloud {
            get {
                return this._RestoreFromCloud;
            }
            set {
                this._RestoreFromCloud = value;
            }
        }
        
        /// <summary>
        /// The names given to each P match the keys that Read and Write use, "SyncResult" and
        /// "SyncMode".
        /// </summary>
        public override void Bind() {
            base.Bind();
            this.Synchronise = new Signal<SynchroniseCommand>(this);
            this.DeleteInCloud = new Signal<DeleteInCloudCommand>(this);
            this.BackupToCloud = new Signal<BackupToCloudCommand>(this);
            this.RestoreFromCloud = new Signal<RestoreFromCloudCommand>(this);
            this._SyncResultProperty = new P<SyncResult>(this, "SyncResult");
            this._SyncModeProperty = new P<SyncMode>(this, "SyncMode");
        }
        
        /// <summary>
        /// Each call builds a fresh command, and the mode travels as SynchroniseCommand.Argument.
        /// </summary>
        public virtual void ExecuteSynchronise(SyncMode argument) {
            this.Synchronise.OnNext(new SynchroniseCommand() {
                        Argument = argument});
        }
        
        public virtual void ExecuteDeleteInCloud() {
            this.DeleteInCloud.OnNext(new DeleteInCloudCommand());
        }
        
        public virtual void ExecuteBackupToCloud() {
            this.BackupToCloud.OnNext(new BackupToCloudCommand());
        }
        
        public virtual void ExecuteRestoreFromCloud() {
            this.RestoreFromCloud.OnNext(new RestoreFromCloudCommand());
        }
        
        /// <summary>
        /// Reads the same keys that Write stores. The int is cast straight back to the enum, so
        /// renumbering SyncResult or SyncMode members would change what saved values mean.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            this.SyncResult = ((SyncResult)(stream.DeserializeInt("SyncResult")));
            this.SyncMode = ((SyncMode)(stream.DeserializeInt("SyncMode")));
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeInt("SyncResult", ((int)(this.SyncResult)));
            stream.SerializeInt("SyncMode", ((int)(this.SyncMode)));
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            // Only Synchronise declares a parameter type, SyncMode; the other three take none,
            // registered as typeof(void).
            list.Add(new ViewModelCommandInfo("Synchronise", this.Synchronise) {
                        ParameterType = typeof(SyncMode)});
            list.Add(new ViewModelCommandInfo("DeleteInCloud", this.DeleteInCloud) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("BackupToCloud", this.BackupToCloud) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("RestoreFromCloud", this.RestoreFromCloud) {
                        ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(this._SyncResultProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(this._SyncModeProperty, false, false, true, false));
        }
    }
}
