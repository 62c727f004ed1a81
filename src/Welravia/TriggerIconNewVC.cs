/*
 * Shows a bobbing tap icon over an item or character and runs an action supplied by the caller
 * when it is tapped. Awake binds to the parent BaseObjectView, hides the canvas, hooks up the
 * button and remembers the button image's starting sprite. SetupTriggerIcon picks the sprite from
 * the object type and the conversation info and stores the action. SetTriggerIconActive then shows
 * or hides the canvas and turns the bobbing in Update on or off. A tap first turns the player
 * toward the object, unless the view is named Player, then runs the action.
 */
using UnityEngine;
using DG.Tweening;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using UnityEngine.UI;
using GameDataEditor;

namespace Welravia
{
    public class TriggerIconNewVC : TriggerIconNewVCBase
    {
        private BaseObjectView _baseObjectView;
        private Canvas _canvas;

        private Button _triggerIconButton;
        public TriggerIconOffsetInfo[] TriggerIconOffsetInfos;

        private bool _isTriggerIconVisible;

        private UnityEngine.Events.UnityAction _triggerIconAction;

        /// <summary>
        /// Each frame, angle advances by speed degrees per second and y gains maxUpAndDown times
        /// the sine of angle. toDegrees scales the degree angle into the radians that Mathf.Sin
        /// takes.
        /// </summary>
        float maxUpAndDown = 0.003f;
        float angle = 0;
        float speed = 200.0f;
        float toDegrees = Mathf.PI / 180;

        private Sprite _defaultTriggerIconSprite;
        private Image _triggerIconImage;

        private void OnDestory()
        {
            Debug.Log("[OnDestory]");
            transform.DOKill();
        }

        public override void Awake()
        {
            base.Awake();
            _baseObjectView = transform.GetComponentInParent<BaseObjectView>();
            View = _baseObjectView;

            _canvas = transform.GetComponent<Canvas>();

            _triggerIconButton = transform.GetComponentInChildren<Button>();
            _canvas.enabled = false;
            _triggerIconButton.onClick.AddListener(OnTriggerIconButtonClicked);

            _triggerIconImage = _triggerIconButton.GetComponent<Image>();
            // This is captured before any setup changes the sprite, so object types that are
            // neither items nor characters can fall back to it.
            _defaultTriggerIconSprite = _triggerIconImage.sprite;
        }

        void Update()
        {
            if (_isTriggerIconVisible)
            {
                float dAngle = speed * Time.deltaTime;

                // A zero delta time, as with time scale 0, leaves the icon still. At 60 fps each
                // frame adds about 3.3 degrees, so one cycle takes 360 / 200 = 1.8 seconds.
                if (dAngle > 0)
                {
                    angle += dAngle;
                    if (angle > 360.0f)
                    {
                        angle -= 360.0f;
                    }

                    // The offset is added to the current y rather than to a fixed base height, so
                    // the motion is the running sum of the sine steps.
                    transform.position = new Vector3(transform.position.x, transform.position.y + maxUpAndDown * Mathf.Sin(angle * toDegrees), transform.position.z);
                }
            }
        }

        #region CustomFunctions

        /// <summary>
        /// The focus argument only appears in the log. The active flag alone drives both the canvas
        /// and the bobbing.
        /// </summary>
        public void SetTriggerIconActive(bool active, bool focus = false)
        {
            Debug.Log("SetTriggerIconActive", transform.parent.gameObject);
            Debug.LogFormat(transform.parent.gameObject, "active : {0}, focus : {1}", active, focus);
            _isTriggerIconVisible = active;
            _canvas.enabled = active;
        }

        public void SetupTriggerIcon(ConversationInfo convInfo, UnityEngine.Events.UnityAction action)
        {
            Debug.Log("SetupTriggerIcon", transform.parent.gameObject);

            // Items get a magnifying glass and characters a speech balloon. Each uses the gold
            // variant only for a Direction event whose DirectionInfo is an IAP event. Any other
            // object type logs an error and restores the default sprite.
            if (_baseObjectView.BaseObject.ObjectType == ObjectType.Item)
            {
                if (convInfo.IsEvent())
                {
                    EventInfo eventInfo = convInfo as EventInfo;
                    if (eventInfo.EventType == EventType.Direction && eventInfo.DirectionInfo.IsIAPEvent())
                    {
                        _triggerIconImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GDEItemKeys.Game_Sprite_Sprite_UI_TriggerIcon_GoldMagnifyingGlass, ResourceManager.CacheLifeTime.Game);
                    }
                    else
                    {
                        _triggerIconImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GDEItemKeys.Game_Sprite_Sprite_UI_TriggerIcon_MagnifyingGlass, ResourceManager.CacheLifeTime.Game);
                    }
                }
                else
                {
                    _triggerIconImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GDEItemKeys.Game_Sprite_Sprite_UI_TriggerIcon_MagnifyingGlass, ResourceManager.CacheLifeTime.Game);
                }
            }
            else if (_baseObjectView.BaseObject.ObjectType == ObjectType.Character)
            {
                Debug.LogFormat("IsEvent : {0}, convType : {1}", convInfo.IsEvent(), convInfo.ConversationType);
                if (convInfo.IsEvent())
                {
                    EventInfo eventInfo = convInfo as EventInfo;
                    if (eventInfo.EventType == EventType.Direction && eventInfo.DirectionInfo.IsIAPEvent())
                    {
                        _triggerIconImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GDEItemKeys.Game_Sprite_Sprite_UI_TriggerIcon_GoldSpeechBallon, ResourceManager.CacheLifeTime.Game);
                    }
                    else
                    {
                        _triggerIconImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GDEItemKeys.Game_Sprite_Sprite_UI_TriggerIcon_SpeechBallon, ResourceManager.CacheLifeTime.Game);
                    }
                }
                else
                {
                    _triggerIconImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GDEItemKeys.Game_Sprite_Sprite_UI_TriggerIcon_SpeechBallon, ResourceManager.CacheLifeTime.Game);
                }
            }
            else
            {
                Debug.LogErrorFormat("This ObjectType is {0}. Please Check this object Type.", _baseObjectView.BaseObject.ObjectType);
                _triggerIconImage.sprite = _defaultTriggerIconSprite;
            }

            // This replaces any earlier action. If the action is null, a tap only turns the
            // player.
            _triggerIconAction = action;
        }

        #endregion

        #region OuterEvents

        private void OnTriggerIconButtonClicked()
        {
            // The look-at coroutine runs on this component, so it stops if the icon's GameObject
            // is disabled.
            if (string.Equals(View.name, "Player") == false)
            {
                StartCoroutine(MMTools.Player.LookAt(View.transform));
            }

            if (_triggerIconAction != null)
            {
                _triggerIconAction.Invoke();
            }
        }

        #endregion
    }
}
