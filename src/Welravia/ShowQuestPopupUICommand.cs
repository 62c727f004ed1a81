/*
 * Empty subclass: quest info, the OK callback and both serialization methods come unchanged from
 * ShowQuestPopupUICommandBase.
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
    public class ShowQuestPopupUICommand : ShowQuestPopupUICommandBase
    {
    }
}
