/*
 * Command carrying the SyncMode for a synchronise. ExecuteSynchronise fills Argument;
 * CloudServiceUIController passes Backup after a backup and None after a delete.
 */
using UnityEngine;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Services;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.Serialization;
namespace Welravia {
    public class SynchroniseCommand : ViewModelCommand {
        
        private SyncMode _Argument;
        
        public SyncMode Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
}
