/*
 * Inherits everything from ShowSystemMessageCommandBase, so its JSON is the single Message key
 * written there.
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
    public class ShowSystemMessageCommand : ShowSystemMessageCommandBase
    {
    }
}
