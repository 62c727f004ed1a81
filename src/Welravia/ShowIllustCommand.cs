/*
 * Adds nothing to ShowIllustCommandBase, so only IllustID goes through JSON and the Command
 * reference never does.
 */
using GameDataEditor;
using uFrame.MVVM;
using UniRx;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    public class ShowIllustCommand : ShowIllustCommandBase
    {
    }
}
