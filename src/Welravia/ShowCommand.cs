/*
 * Declares no members; like HideCommand, any data it has is inherited from ViewModelCommand.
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
    public class ShowCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
