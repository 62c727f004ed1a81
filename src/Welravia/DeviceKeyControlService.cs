/*
 * Turns presses of the device Escape and Home keys into UI actions. Setup subscribes to
 * view-creation events to keep the game HUD and menu screen views, and to game status events that
 * lock or unlock the keys. UI depth events push or pop back-button callbacks on a stack, one per
 * open UI layer. Each frame, Update does nothing while the keys are locked. Otherwise Escape runs
 * the top stacked callback, or falls back to the menu quit popup or the HUD pause button depending
 * on game status, and Home pauses only in Normal status.
 */
namespace Welravia
{
    using System;
    using System.Collections.Generic;
    using UniRx;
    using UnityEngine;
    using UnityEngine.Advertisements;
    using uFrame.IOC;
    using uFrame.Kernel;

    public class DeviceKeyControlService : DeviceKeyControlServiceBase
    {
        /// <summary>
        /// Resolved by the "GameManager" name. Its GameStatus picks the fallback action for the
        /// Back and Home keys.
        /// </summary>
        [Inject("GameManager")]
        public GameManagerViewModel gameManager;

        private GameHUDUIView _gameHUDUIView;
        private MenuScreenView _menuScreenView;

        private bool _isOnEvent;

        /// <summary>
        /// The top entry belongs to the innermost open layer, so it is the one Back triggers. A Pop
        /// event removes the top entry without invoking it.
        /// </summary>
        private Stack<UnityEngine.Events.UnityAction> _stackUIDepthCallback = new Stack<UnityEngine.Events.UnityAction>();


        public DeviceKeyControlService()
        {
        }
        
        public override void UIDepthChangeEventHandler(UIDepthChangeEvent data)
        {
            base.UIDepthChangeEventHandler(data);

            Debug.Log("[UIDepthChangeEventHandler]");
            Debug.Log("uiDepthChangeType : " + data.UIDepthChangeType);

            // The count before the change is kept only for the log line, which traces depth
            // changes such as 2 -> 3.
            int before = _stackUIDepthCallback.Count;

            if (data.UIDepthChangeType == UIDepthChangeType.Push)
            {
                _stackUIDepthCallback.Push(data.Callback);
            }
            else
            {
                // A Pop on an empty stack is logged as an error and otherwise ignored, so the
                // stack never underflows.
                if (_stackUIDepthCallback.Count > 0)
                {
                    _stackUIDepthCallback.Pop();
                }
                else
                {
                    Debug.LogError("should Not Occur !! Callback : " + data.Callback);
                }
            }

            Debug.LogFormat("stackCount {0} -> {1}", before, _stackUIDepthCallback.Count);
        }

        public override void Setup()
        {
 	        base.Setup();

            OnEvent<uFrame.MVVM.Events.ViewCreatedEvent>()
                .Where(a => a.View is GameHUDUIView)
                .Subscribe(a=>
                    {
                        _gameHUDUIView = a.View as GameHUDUIView;
                    })
                .DisposeWith(this);

            OnEvent<uFrame.MVVM.Events.ViewCreatedEvent>()
                .Where(a => a.View is MenuScreenView)
                .Subscribe(a=>
                    {
                        _menuScreenView = a.View as MenuScreenView;
                    })
                .DisposeWith(this);

            OnEvent<GameStatusChangedEvent>()
                .Where(a=>a.Status == GameStatus.Event)
                .Subscribe(_=> { _isOnEvent = true; })
                .DisposeWith(this);

            // Statuses not listed here or in the Event filter leave the lock as it was.
            OnEvent<GameStatusChangedEvent>()
                .Where(a=>a.Status == GameStatus.Normal || a.Status == GameStatus.MainMenu || a.Status == GameStatus.Popup)
                .Subscribe(_=> { _isOnEvent = false; })
                .DisposeWith(this);
        }

        public void Update()
        {
            if (!IsDeviceKeyLocked())
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    BackButtonOperation();
                }
                if (Input.GetKeyDown(KeyCode.Home))
                {
                    HomeButtonOperation();
                }
            }
        }

        public bool IsDeviceKeyLocked()
        {
            return _isOnEvent;
        }

        public void BackButtonOperation()
        {
            Debug.Log("[BackButtonOperation]");
            Debug.LogFormat("before - stackCount : {0}", _stackUIDepthCallback.Count);

            if (_stackUIDepthCallback.Count > 0)
            {
                // Peek leaves the callback on the stack, so pressing Back again runs the same
                // callback until a Pop depth event removes it.
                _stackUIDepthCallback.Peek().Invoke();
            }
            else if (gameManager.GameStatus == GameStatus.MainMenu)
            {
                // The menu view is set only once a MenuScreenView has been created; before that,
                // Back in the main menu does nothing.
                if (_menuScreenView != null)
                {
                    _menuScreenView.OnQuitPopupClicked();
                }
            }
            else if (gameManager.GameStatus == GameStatus.Normal && _gameHUDUIView.isActiveAndEnabled)
            {
                _gameHUDUIView.GetPauseButton().onClick.Invoke();
            }

            Debug.LogFormat("after - stackCount : {0}", _stackUIDepthCallback.Count);
        }

        public void HomeButtonOperation()
        {
            if (gameManager.GameStatus == GameStatus.Normal)
            {
                Debug.Log("HomeButtonOperation : Pause");
                _gameHUDUIView.GetPauseButton().onClick.Invoke();
            }
        }
    }
}
