/*
 * Handles activation for popup views. Opening pushes an entry with ExecuteClose as its close
 * action onto the UI depth stack, and switches the game to the Popup status unless the popup is
 * OnScreen. Closing pops that entry and, for the same popups, asks for the previous status back.
 */
using UniRx;
using UnityEngine;

namespace Welravia
{
    public class BasePopupUIView : BasePopupUIViewBase
    {
        public BasePopupUIView()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            if (BasePopupUI.PopupType != PopupType.OnScreen)
            {
                this.Publish(new GameStatusChangeCommand()
                {
                    NextStatus = GameStatus.Popup
                });
            }

            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Push, ExecuteClose));
        }

        public override void OnInactive()
        {
            base.OnInactive();
            if (BasePopupUI.PopupType != PopupType.OnScreen)
            {
                this.Publish(new GameStatusChangeToPrevStatusCommand()
                {
                    PrevPopupType = BasePopupUI.PopupType
                });
            }
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
        }
    }
}
