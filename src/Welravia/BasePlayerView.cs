/*
 * Runs the player character's view: it keeps the Dialogue System's Lua actor fields in sync with
 * the player's status and character type, and swaps or rebuilds the visible body. It also fits the
 * trigger icon, trigger box and gossip UI to the body's rendered bounds, and blocks or unblocks
 * control as the game status, tutorial and level-end events arrive. Most methods override hooks of
 * BasePlayerViewBase and call the base first. Handlers that react to model changes do nothing
 * until BasePlayer.IsUFrameBindingFinished is true. The visual work in ObjectStatusChanged also
 * waits for _isInitialized.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using uFrame.Kernel;
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using FGJH;
using GameDataEditor;
using SmoothMoves;
using PolyNav;
using Welravia;

namespace Welravia
{
    [UnityEngine.RequireComponent(typeof(PixelCrushers.DialogueSystem.Selector))]
    [UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody2D))]
    [UnityEngine.RequireComponent(typeof(PolyNavAgent))]
    public class BasePlayerView : BasePlayerViewBase
    {
        Transform _transform;
        BasePlayerTouchControllerVC _basePlayerTouchControllerVC;
        BasePlayerGossipVC _basePlayerGossipVC;
        BasePlayerTriggerBoxVC _basePlayerTriggerBoxVC;

        /// <summary>
        /// While the player is enabled, the main camera's AudioListener is switched off. OnDisable
        /// switches it back on.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            SetCameraListener(false);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            SetCameraListener(true);
        }

        /// <summary>
        /// Forces the "Player" tag and caches the view components. _trTriggerBox is dereferenced
        /// here without a check, so it must already be assigned when Awake runs.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            if (CompareTag("Player") == false)
                tag = "Player";
            _basePlayerTouchControllerVC = GetComponent<BasePlayerTouchControllerVC>();
            _basePlayerGossipVC = GetComponent<BasePlayerGossipVC>();
            _basePlayerTriggerBoxVC = _trTriggerBox.GetComponent<BasePlayerTriggerBoxVC>();
            _transform = transform;
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();
            this.OnEvent<TutorialStartEvent>().Subscribe(OnTutorialStartEventHandler).DisposeWith(this);
            this.OnEvent<TutorialEndEvent>().Subscribe(OnTutorialEndEventHandler).DisposeWith(this);
        }

        /// <summary>
        /// Each new status is written to the actor's "Status" Lua field, except while an IAP quest
        /// event is running. Visual changes follow only after initialization. Status_0 fades the
        /// player out. Any other status loads a body named from NameInDB and the enum's integer
        /// minus one: a value whose integer is 3 gives NameInDB + "_2".
        /// </summary>
        public override void ObjectStatusChanged(ObjectStatus value)
        {
            if (BasePlayer.IsUFrameBindingFinished == false) return;
            Debug.Log("status : " + value, gameObject);
            if (JHTools.IsOnIAPQuestEvent() == false)
            {
                Debug.Log("Is not OnIAPEvent");
                DialogueLua.SetActorField(BasePlayer.NameInDB, "Status", value.ToString());
            }
            if (_isInitialized == false)
                return;
            if (value == ObjectStatus.Status_0)
                StartCoroutine(FadeOut(false));
            else
                SetupCharacter(BasePlayer.NameInDB + "_" + ((int)(value) - 1));
        }

        /// <summary>
        /// The new type's name is stored as the "Player" actor's CharacterType field and becomes
        /// NameInDB. The status and speed are then read from that actor's own Lua field and
        /// database entry. NameInDB is set before ObjectStatus, because ObjectStatusChanged
        /// combines the two to pick a body.
        /// </summary>
        public override void CharacterTypeChanged(FellowName value)
        {
            if (BasePlayer.IsUFrameBindingFinished == false) return;
            Debug.Log("characterType : " + value);
            var characterType = value.ToString();
            DialogueLua.SetActorField("Player", "CharacterType", characterType);
            BasePlayer.NameInDB = characterType;
            BasePlayer.ObjectStatus = MMTools.ConvertStringToEnum<ObjectStatus>(DialogueLua.GetActorField(characterType, "Status").AsString);
            BasePlayer.Speed = DialogueManager.MasterDatabase.GetActor(characterType).LookupFloat("Speed");

            SetupOverrideActorName();
        }

        /// <summary>
        /// Copies the model speed into the PolyNav agent's maxSpeed, so path-following uses the
        /// same speed.
        /// </summary>
        public override void SpeedChanged(float speed)
        {
            base.SpeedChanged(speed);
            if (BasePlayer.IsUFrameBindingFinished == false) return;
            if (_polyNav != null)
                _polyNav.maxSpeed = speed;
        }

        /// <summary>
        /// Also closes the touch pointer UI, so no stale move target stays on screen after movement
        /// stops.
        /// </summary>
        public override void StopMove()
        {
            base.StopMove();
            _basePlayerTouchControllerVC.CloseTouchPointerUI();
        }

        /// <summary>
        /// Takes over the body from dest and reparents it with worldPositionStays false, so it
        /// keeps its local placement under this player. The components cached from the old body are
        /// then re-read from the new one.
        /// </summary>
        public override void SwapCharacter(SwapCharacterInfo dest)
        {
            base.SwapCharacter(dest);
            Debug.Log("SwapCharacter");
            Debug.LogFormat("old : {0}, new : {1}", bodyType, dest.bodyType);
            IsoObject.Position = dest.isoPosition;
            body = dest.body;
            body.SetParent(_transform, false);
            bodyType = dest.bodyType;
            curDressName = dest.dressName;
            characterAutoAction = body.GetComponent<CharacterAutoAction>();
            _boneAni = body.GetComponent<SmoothMoves.BoneAnimation>();
        }

        /// <summary>
        /// When the body comes with a polygon collider, that collider and the body's
        /// PolyNavObstacle are destroyed, so the player's own body does not act as a navigation
        /// obstacle.
        /// </summary>
        protected override void SetupBody(GDEGame_ObjectStatusDataData gdeGameObjectStatus)
        {
            base.SetupBody(gdeGameObjectStatus);
            if (_polygonCollider2D != null)
            {
                GameObject.Destroy(_polygonCollider2D);
                GameObject.Destroy(body.GetComponent<PolyNavObstacle>());
            }
        }

        protected override void SetupViewComponent()
        {
            base.SetupViewComponent();
            if (_basePlayerTriggerBoxVC != null)
                _basePlayerTriggerBoxVC.Initialize();
            if (_basePlayerGossipVC != null)
                _basePlayerGossipVC.Initialize();
        }

        /// <summary>
        /// The display name comes from the database actor keyed by the current CharacterType, not
        /// by BasePlayer.Name. It is also copied into BasePlayer.LocalizedName.
        /// </summary>
        protected override void SetupOverrideActorName()
        {
            base.SetupOverrideActorName();
            Debug.Log("[SetupOverrideActorName]", gameObject);
            if (_overrideActorName == null) return;

            _overrideActorName.internalName = BasePlayer.Name;
            _overrideActorName.overrideName = DialogueManager.MasterDatabase.GetActor(BasePlayer.CharacterType.ToString()).LocalizedName;
            BasePlayer.LocalizedName = _overrideActorName.overrideName;
        }

        /// <summary>
        /// Coroutine. The first yield lets the body settle. updateWhenOffscreen is turned on, and
        /// after a second yield the skinned mesh bounds cover the whole mesh even off-screen. It is
        /// turned off again at the end. The trigger icon goes 0.5 units above the top of the
        /// bounds.
        /// </summary>
        protected override IEnumerator SetupTriggerIconAndTriggerBoxAndGossipUI()
        {
            Debug.Log("SetupTriggerIconAndTriggerBoxAndGossipUI", gameObject);
            yield return null;
            var rtGossipUI = _transform.Find("BarkUI") as RectTransform;

            var smr = body.GetComponent<SkinnedMeshRenderer>();
            smr.updateWhenOffscreen = true;
            yield return null;
            if (_trTriggerIcon != null)
                _trTriggerIcon.position = new Vector3(smr.bounds.center.x, smr.bounds.center.y + smr.bounds.extents.y + 0.5f, smr.bounds.center.z);

            if (_trTriggerBox != null)
            {
                bool isComplete = false;
                // The first offset entry whose objStatus matches the current status sets the
                // trigger box's offset, size and rotation. Later matches are ignored.
                if (_basePlayerTriggerBoxVC.triggerBoxOffsetInfos != null && _basePlayerTriggerBoxVC.triggerBoxOffsetInfos.Length > 0)
                {
                    for (int i = 0; i < _basePlayerTriggerBoxVC.triggerBoxOffsetInfos.Length; i++)
                    {
                        if (_basePlayerTriggerBoxVC.triggerBoxOffsetInfos[i].objStatus == BasePlayer.ObjectStatus)
                        {
                            _basePlayerTriggerBoxVC.boxCollider2D.offset = _basePlayerTriggerBoxVC.triggerBoxOffsetInfos[i].offset;
                            _basePlayerTriggerBoxVC.boxCollider2D.size = _basePlayerTriggerBoxVC.triggerBoxOffsetInfos[i].size;
                            _basePlayerTriggerBoxVC.boxCollider2D.transform.rotation = Quaternion.Euler(_basePlayerTriggerBoxVC.triggerBoxOffsetInfos[i].rotation);
                            isComplete = true;
                            break;
                        }
                    }
                }

                // Fallback when nothing matched: a temporary BoxCollider2D is added to the body
                // and its starting offset and size are copied, then it is destroyed.
                if (isComplete == false)
                {
                    var bc2d = body.gameObject.AddComponent<BoxCollider2D>();
                    _basePlayerTriggerBoxVC.boxCollider2D.transform.rotation = Quaternion.Euler(Vector3.zero);
                    _basePlayerTriggerBoxVC.boxCollider2D.offset = bc2d.offset;
                    _basePlayerTriggerBoxVC.boxCollider2D.size = bc2d.size;

                    // offsetY is 40% of the height, and the box moves down by half of it. A height
                    // of 5 gives offsetY 2 and moves the box down by 1. The width is kept but is
                    // at least 2. The height is scaled by the damping constant and clamped to
                    // TRIGGER_BOX_SIZE_Y_MIN.
                    float offsetY;
                    offsetY = bc2d.size.y * 0.39999998f;
                    _basePlayerTriggerBoxVC.boxCollider2D.offset = new Vector2(_basePlayerTriggerBoxVC.boxCollider2D.offset.x,
                        _basePlayerTriggerBoxVC.boxCollider2D.offset.y - offsetY / 2.0f);
                    _basePlayerTriggerBoxVC.boxCollider2D.size = new Vector2(Mathf.Max(_basePlayerTriggerBoxVC.boxCollider2D.size.x * 1.0f, 2.0f),
                        Mathf.Max(_basePlayerTriggerBoxVC.boxCollider2D.size.y * TRIGGER_BOX_SIZE_OFFSET_Y_DAMPING_PERCENT, TRIGGER_BOX_SIZE_Y_MIN));
                    GameObject.Destroy(bc2d);
                }
            }
            // The gossip UI sits at 85% of the half-width right of the centre, and at the damped
            // fraction of the half-height above it. It keeps its own z.
            if (rtGossipUI != null)
            {
                rtGossipUI.position = new Vector3(smr.bounds.center.x + smr.bounds.extents.x * 0.85f,
                    smr.bounds.center.y + smr.bounds.extents.y * TRIGGER_BOX_SIZE_OFFSET_Y_DAMPING_PERCENT, rtGossipUI.position.z);
            }

            smr.updateWhenOffscreen = false;
        }

        /// <summary>
        /// Stops quietly if there is no object tagged MainCamera, no Camera on it, or no
        /// AudioListener.
        /// </summary>
        private void SetCameraListener(bool active)
        {
            Debug.Log("[SetCameraListener] " + active, gameObject);
            var go = GameObject.FindWithTag("MainCamera");
            if (go == null) return;
            var cam = go.GetComponent<Camera>();
            if (cam == null) return;
            var camAudioListener = cam.GetComponent<AudioListener>();
            if (camAudioListener == null) return;
            camAudioListener.enabled = active;
        }

        /// <summary>
        /// Normal and Minigame status release control. Event and Popup status stop movement and
        /// block it.
        /// </summary>
        public override void OnGameStatusNormalChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusNormalChanged(data);
            BasePlayer.BlockControl = false;
        }

        public override void OnGameStatusEventChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusEventChanged(data);
            StopMove();
            BasePlayer.BlockControl = true;
        }

        public override void OnGameStatusPopupChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusPopupChanged(data);
            StopMove();
            BasePlayer.BlockControl = true;
        }

        public override void OnGameStatusMinigameChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusMinigameChanged(data);
            BasePlayer.BlockControl = false;
        }

        /// <summary>
        /// The tutorial uses ForceBlockControl, a flag separate from BlockControl, so game status
        /// changes do not touch it.
        /// </summary>
        public void OnTutorialStartEventHandler(TutorialStartEvent data)
        {
            BasePlayer.ForceBlockControl = true;
        }

        public void OnTutorialEndEventHandler(TutorialEndEvent data)
        {
            BasePlayer.ForceBlockControl = false;
        }

        /// <summary>
        /// Only the Start state of level end stops movement and blocks control. Other states just
        /// log.
        /// </summary>
        public override void OnLevelEndReady(LevelEndReadyEvent data)
        {
            base.OnLevelEndReady(data);
            Debug.Log("[OnLevelEndReadyEventHandler] " + data.State, gameObject);
            if (data.State == LevelEndReadyEventState.Start)
            {
                StopMove();
                BasePlayer.BlockControl = true;
            }
        }

        /// <summary>
        /// The player object is returned to the object pool under the "Player" key rather than
        /// destroyed.
        /// </summary>
        public override void ResetObject()
        {
            base.ResetObject();
            Debug.Log("[ResetObjectForPooling]", gameObject);
            ObjectPoolingManager.Instance.PushToObjectPool("Player", gameObject, "Player");
        }
    }
}
