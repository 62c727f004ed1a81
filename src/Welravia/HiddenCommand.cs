/*
 * Empty ViewModelCommand subclass: sending it conveys only its type, never extra data of its own.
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
    public class HiddenCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
