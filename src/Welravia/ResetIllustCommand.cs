/*
 * Carries no fields of its own; everything about it comes from the ViewModelCommand base it
 * extends.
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
    public class ResetIllustCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
