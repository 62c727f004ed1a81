/*
 * Turns screen taps into player moves. While enabled, it listens to EasyTouch events, and
 * touch-down and UI-hover events set two flags. On touch up it either clears those flags and
 * ignores the tap, or, when the player is controllable and the tap is far enough away, shows a
 * pointer marker there and starts the view's Move coroutine. The pointer object is made once in
 * Awake and survives scene loads.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

namespace Welravia
{
    public class BasePlayerTouchControllerVC : BasePlayerTouchControllerVCBase
    {
        bool _isOverUIElement = false;
        /// <summary>
        /// Set when a touch starts on a picked object; it is cleared only in OnTouchUp's
        /// early-return branch.
        /// </summary>
        bool _isTouchDownOverPickableLayer = false;

        GameObject _goTouchPointerUI;
        Animator _animTouchPointerUI;

        void OnEnable()
        {
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchDown += OnTouchDown;
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchUp += OnTouchUp;
            HedgehogTeam.EasyTouch.EasyTouch.On_OverUIElement += OnOverUIElement;
            HedgehogTeam.EasyTouch.EasyTouch.On_UIElementTouchUp += OnUIElementTouchUp;
        }

        void OnDisable()
        {
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchDown -= OnTouchDown;
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchUp -= OnTouchUp;
            HedgehogTeam.EasyTouch.EasyTouch.On_OverUIElement -= OnOverUIElement;
            HedgehogTeam.EasyTouch.EasyTouch.On_UIElementTouchUp -= OnUIElementTouchUp;
        }

        /// <summary>
        /// Destroying the pointer here matters because DontDestroyOnLoad would otherwise keep it
        /// alive after this component is gone.
        /// </summary>
        void OnDestroy()
        {
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchDown -= OnTouchDown;
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchUp -= OnTouchUp;
            HedgehogTeam.EasyTouch.EasyTouch.On_OverUIElement -= OnOverUIElement;
            HedgehogTeam.EasyTouch.EasyTouch.On_UIElementTouchUp -= OnUIElementTouchUp;
            if (_goTouchPointerUI != null)
            {
                Destroy(_goTouchPointerUI);
            }
        }

        public override void Awake()
        {
            base.Awake();

            // OnTouchUp casts View to BasePlayerView and calls Move on it, so a missing parent
            // view is only logged here.
            View = this.transform.GetComponentInParent<BasePlayerView>();
            if (View == null)
            {
                Debug.LogError("Could not find BasePlayerView in parent");
            }

            var prefab = ResourceManager.Instance.Load<GameObject>("Prefabs/UI/", "TouchPointerUI",
                ResourceManager.CacheLifeTime.None);
            _goTouchPointerUI = GameObject.Instantiate(prefab);
            DontDestroyOnLoad(_goTouchPointerUI);
            _animTouchPointerUI = _goTouchPointerUI.GetComponent<Animator>();
        }

        void OnTouchDown(Gesture gesture)
        {
            if (gesture.pickedObject != null)
            {
                _isTouchDownOverPickableLayer = true;
            }
        }

        void OnOverUIElement(Gesture gesture)
        {
            _isOverUIElement = true;
        }

        void OnUIElementTouchUp(Gesture gesture)
        {
            _isOverUIElement = false;
        }

        void OnTouchUp(Gesture gesture)
        {
            // A picked object on the layer named "Minigame" lets the tap through even when the
            // touch began on a picked object.
            var isInMinigameLayer = gesture.pickedObject != null && string.Equals(LayerMask.LayerToName(gesture.pickedObject.layer), "Minigame");
            // For example, a touch that goes down on a picked object outside that layer resets
            // both flags and produces no move.
            if (_isOverUIElement || (_isTouchDownOverPickableLayer && !isInMinigameLayer))
            {
                _isOverUIElement = false;
                _isTouchDownOverPickableLayer = false;
                return;
            }

            // 미니게임 중에는 조작 불가
            if (!BasePlayer.IsControllable)
            {
                return;
            }

            // 플레이어의 눈에 보이는 위치는 목표 위치
            var pos = Camera.main.ScreenToWorldPoint(gesture.position);

            // 최소 거리 이하의 곳을 터치한 경우 아무 일도 없음
            var distance = Vector2.Distance(transform.position, pos);
            // The distance is measured in 2D from this transform, so z differences are ignored.
            if (distance < BasePlayer.MinMoveDistance)
            {
                return;
            }
           
            // z is forced to 0 so the marker sits on the 2D plane whatever depth the converted
            // point had.
            ShowTouchPointerUI(new Vector3(pos.x, pos.y, 0.0f));
            StartCoroutine((View as BasePlayerView).Move(pos));
        }

        public void ShowTouchPointerUI(Vector3 targetPos)
        {
            _goTouchPointerUI.transform.position = targetPos;
            // Resetting the opposite trigger first keeps a pending Hidden from firing after Show;
            // CloseTouchPointerUI mirrors this.
            _animTouchPointerUI.ResetTrigger("Hidden");
            _animTouchPointerUI.SetTrigger("Show");
        }
        
        public void CloseTouchPointerUI()
        {            
            _animTouchPointerUI.ResetTrigger("Show");     
            _animTouchPointerUI.SetTrigger("Hidden");
        }
    }
}
