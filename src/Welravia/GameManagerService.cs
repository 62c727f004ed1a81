/*
 * Keeps the game status on the game manager's view model and announces every change. A change
 * stores the old status as PrevGameStatus and publishes GameStatusChangedEvent with the new and the
 * previous status. Popups open with a change to Popup and close with a request to return to the
 * previous status, so the statuses that opening popups left are kept innermost last: a return goes
 * back to the status the closing popup opened over, also when popups are nested. Any other change
 * ends those popups' claims. Without a popup to close, a return goes back to PrevGameStatus, unless
 * that is a popup that has already closed.
 * Actions queued with AddActionToNormalStatusActionCommand wait for the next change to Normal.
 * One runs per change (if the status is still Normal once the event is handled), in queue order,
 * so the popup each one opens closes, and the status comes back to Normal, before the next one
 * shows. A new action replaces a waiting one of the same type.
 */
using System.Collections.Generic;
using uFrame.IOC;
using UnityEngine;

namespace Welravia
{
    public class GameManagerService : GameManagerServiceBase
    {
        [Inject("GameManager")]
        public GameManagerViewModel GameManager;

        private readonly List<GameStatus> _statusesUnderPopups = new List<GameStatus>();

        private readonly List<NormalStatusActionInfo> _normalStatusActions = new List<NormalStatusActionInfo>();

        public override void AddActionToNormalStatusActionCommandHandler(AddActionToNormalStatusActionCommand data)
        {
            base.AddActionToNormalStatusActionCommandHandler(data);
            NormalStatusActionInfo info = data.NormalStatusActionInfo;
            if (info == null || info.Action == null)
            {
                return;
            }
            _normalStatusActions.RemoveAll(a => a.NormalStatusActionType == info.NormalStatusActionType);
            _normalStatusActions.Add(info);
        }

        public override void GameStatusChangeCommandHandler(GameStatusChangeCommand data)
        {
            base.GameStatusChangeCommandHandler(data);
            if (data.NextStatus == GameStatus.Popup)
            {
                _statusesUnderPopups.Add(GameManager.GameStatus);
            }
            else
            {
                _statusesUnderPopups.Clear();
            }
            ChangeStatus(data.NextStatus, default(PopupType));
        }

        public override void GameStatusChangeToPrevStatusCommandHandler(GameStatusChangeToPrevStatusCommand data)
        {
            base.GameStatusChangeToPrevStatusCommandHandler(data);
            GameStatus status;
            if (_statusesUnderPopups.Count > 0)
            {
                status = _statusesUnderPopups[_statusesUnderPopups.Count - 1];
                _statusesUnderPopups.RemoveAt(_statusesUnderPopups.Count - 1);
            }
            else if (GameManager.PrevGameStatus != GameStatus.Popup)
            {
                status = GameManager.PrevGameStatus;
            }
            else
            {
                Debug.Log("[GameStatusChangeToPrevStatus] no popup to close, status stays " + GameManager.GameStatus);
                return;
            }
            ChangeStatus(status, data.PrevPopupType);
        }

        private void ChangeStatus(GameStatus status, PopupType prevPopupType)
        {
            GameStatus prevStatus = GameManager.GameStatus;
            GameManager.PrevGameStatus = prevStatus;
            GameManager.GameStatus = status;
            Debug.LogFormat("[GameStatus] {0} -> {1}", prevStatus, status);

            Publish(new GameStatusChangedEvent() { Status = status, PrevStatus = prevStatus, PrevPopupType = prevPopupType });

            if (GameManager.GameStatus == GameStatus.Normal && _normalStatusActions.Count > 0)
            {
                NormalStatusActionInfo info = _normalStatusActions[0];
                _normalStatusActions.RemoveAt(0);
                Debug.Log("[NormalStatusAction] " + info.NormalStatusActionType);
                info.Action();
            }
        }
    }
}
