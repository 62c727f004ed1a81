/*
 * Payload-free view model command: it declares nothing, so all it carries comes from
 * ViewModelCommand.
 */
using GameDataEditor;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Serialization;
using UniRx;
using uFrame.Attributes;
using uFrame.MVVM.ViewModels;


namespace Welravia
{
    public class HideCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
