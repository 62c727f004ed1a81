/*
 * Closes any base UI view model: after the base Close, it fires the hidden command and then marks
 * the view model inactive, in that order.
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
    public class BaseUIController : BaseUIControllerBase
    {
        public override void Close(BaseUIViewModel baseUI)
        {
            base.Close(baseUI);

            baseUI.ExecuteHidden();
            baseUI.IsActive = false;
        }
    }
}
