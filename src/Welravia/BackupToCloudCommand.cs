/*
 * Payload-free command; the view model's BackupToCloud signal emits a new instance for each
 * request.
 */
using UnityEngine;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Services;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.Serialization;
namespace Welravia {
    public class BackupToCloudCommand : ViewModelCommand {
    }
}
