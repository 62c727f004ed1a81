/*
 * A bare ViewModelCommand subclass with no members, so it passes along no data beyond its base.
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
    public class CloseCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
