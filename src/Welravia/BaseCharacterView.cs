/*
 * Builds and drives a pooled character. SetupCharacter looks up a status record by key and, in
 * order, creates or reuses the body prefab, sets its idle animation, attaches an optional
 * custom-settings prefab and applies dress. Afterwards the body's CharacterAutoAction handles
 * facing, fading and visibility. Movement runs through a PolyNavAgent, and every destination
 * callback ends in StopMove. Speech bubbles hide when the game enters event status and reappear on
 * normal status if still playing. ResetObject drops the character from the game manager's
 * collection, then either frees a pooled instance or destroys it.
 */
namespace Welravia
{
    using System.Collections;

    using UnityEngine;

    using PolyNav;

    using PixelCrushers.DialogueSystem;
    using PixelCrushers.DialogueSystem.TextMeshPro;

    using SmoothMoves;

    using DG.Tweening;

    using GameDataEditor;
    using System;

    /// <summary>
    /// Snapshot of one character's name, body and isometric position; body is a Transform
    /// reference, so the snapshot points at the same body object rather than a copy.
    /// </summary>
    public struct SwapCharacterInfo
    {
        public string name;
        public string bodyType;
        public string dressName;
        public Transform body;
        public Vector3 isoPosition;

        /// <summary>
        /// Reads the view's BaseCharacter and IsoObject, so the view must be bound and have its
        /// IsoObject before a snapshot is taken.
        /// </summary>
        public SwapCharacterInfo(BaseCharacterView view)
        {
            name = view.BaseCharacter.Name;
            bodyType = view.bodyType;
            dressName = view.curDressName;
            body = view.body;
            isoPosition = view.IsoObject.Position;
        }
    }

    public class BaseCharacterView : BaseCharacterViewBase
    {
        /// <summary>
        /// Name of the applied dress; ResetObject sets it to null when a pooled instance is freed.
        /// </summary>
        public string curDressName;

        /// <summary>
        /// Key of the body prefab currently instantiated; SetupBody compares it with the next
        /// record to choose between reusing and rebuilding the body.
        /// </summary>
        [System.NonSerialized]
        public string bodyType;

        /// <summary>
        /// The instantiated body child, renamed Body; destroyed and replaced when the body type
        /// changes.
        /// </summary>
        [System.NonSerialized]
        public Transform body;

        /// <summary>
        /// Taken from the body, so fading, visibility, facing and Move all require SetupBody to
        /// have built a body first.
        /// </summary>
        [System.NonSerialized]
        public CharacterAutoAction characterAutoAction;

        protected BoneAnimation _boneAni;

        /// <summary>
        /// May be null when the GameObject has no PolyNavAgent; the lifecycle methods, SpeedChanged
        /// and StopMove check for it, but Move requires it.
        /// </summary>
        protected PolyNavAgent _polyNav;

        protected Vector3 _nextWorldPos;

        protected TextMeshProBarkUI _barkUI;

        /// <summary>
        /// Taken from the body. When present, Move turns the body's nav obstacle off and StopMove
        /// turns it back on, so the obstacle is only active while the character stands still.
        /// </summary>
        protected PolygonCollider2D _polygonCollider2D;

        protected bool _isTriggerIconAndTriggerBoxAndGossipUISetup;

        protected OverrideActorName _overrideActorName;

        public bool FacingLeft
        {
            get;
            set;
        }

        #region unity
        /// <summary>
        /// Subscribes the nav callbacks on enable. OnDisable and OnDestroy remove them, so a
        /// disabled pooled character receives no arrival events.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            if (_polyNav != null)
            {
                _polyNav.OnDestinationReached -= OnDestinationReached;
                _polyNav.OnDestinationInvalid -= OnDestinationInvalid;
                _polyNav.OnDestinationReached += OnDestinationReached;
                _polyNav.OnDestinationInvalid += OnDestinationInvalid;
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (_polyNav != null)
            {
                _polyNav.OnDestinationReached -= OnDestinationReached;
                _polyNav.OnDestinationInvalid -= OnDestinationInvalid;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_polyNav != null)
            {
                _polyNav.OnDestinationReached -= OnDestinationReached;
                _polyNav.OnDestinationInvalid -= OnDestinationInvalid;
            }
        }

        /// <summary>
        /// Requires a child named BarkUI: if Find returns null, the GetComponent call throws.
        /// OverrideActorName is added when absent.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            FacingLeft = true;
            
            _polyNav = GetComponent<PolyNavAgent>();
            _barkUI = transform.Find("BarkUI").GetComponent<TextMeshProBarkUI>();
            _overrideActorName = transform.GetOrAddComponent<OverrideActorName>();
            
            if (_polyNav != null)
            {
                _polyNav.OnDestinationReached += OnDestinationReached;
                _polyNav.OnDestinationInvalid += OnDestinationInvalid;
            }
        }
        #endregion unity

        #region method
        /// <summary>
        /// Applies the view-model speed as the agent's maxSpeed; without an agent the value is only
        /// logged.
        /// </summary>
        public override void SpeedChanged(float speed)
        {
            Debug.Log("speed : " + speed);

            if (_polyNav != null)
            {
                _polyNav.maxSpeed = speed;
            }
        }

        /// <summary>
        /// When the body has a polygon collider, the obstacle is disabled and the coroutine waits
        /// one frame so that change takes effect before the path is requested. Then animation
        /// updating is switched on and the destination is set with OnReached as the completion
        /// callback.
        /// </summary>
        public virtual IEnumerator Move(Vector2 pos)
        {
            if (_polygonCollider2D != null)
            {
                characterAutoAction.polyNavObstacle.enabled = false;
                yield return null;
            }

            characterAutoAction.updateAnimation = true;
            _polyNav.SetDestination(pos, OnReached);
            yield break;
        }

        /// <summary>
        /// Can be called without an agent or collider; each step is skipped when its component is
        /// missing.
        /// </summary>
        public virtual void StopMove()
        {
            if (_polyNav != null)
            {
                _polyNav.Stop();
            }

            if (_polygonCollider2D != null)
            {
                characterAutoAction.polyNavObstacle.enabled = true;
            }
        }

        /// <summary>
        /// No-op hook for subclasses that apply a SwapCharacterInfo snapshot.
        /// </summary>
        public virtual void SwapCharacter(SwapCharacterInfo dest)
        {
        }

        /// <summary>
        /// Stops any movement and waits until the end of the frame before turning toward the
        /// target's position; target must not be null because its name is logged first.
        /// </summary>
        public virtual IEnumerator LookAt(Transform target)
        {
            Debug.Log("LookAt : " + target.name, this.gameObject);
            StopMove();
            yield return new WaitForEndOfFrame();
            if (characterAutoAction != null)
            {
                characterAutoAction.SetDirectionTo(target.position);
            }
        }

        /// <summary>
        /// Waits one frame, then runs the body's fade-in with 1.5 as its argument and resumes only
        /// when that coroutine finishes.
        /// </summary>
        public override IEnumerator FadeIn()
        {
            Debug.Log("FadeIn", this.gameObject);

            yield return null;
            yield return StartCoroutine(characterAutoAction.FadeIn(1.5f));
        }
        
        /// <summary>
        /// After the fade, onlyFadeOut true just deactivates the GameObject, while false goes
        /// through ResetObject, which recycles a pooled instance or destroys any other.
        /// </summary>
        public override IEnumerator FadeOut(bool onlyFadeOut = false)
        {
            Debug.Log("FadeOut. onlyFadeOut : " + onlyFadeOut, this.gameObject);

            yield return StartCoroutine(characterAutoAction.FadeOut(1.5f));

            if (onlyFadeOut)
            {
                gameObject.SetActive(false);
            }
            else
            {
                ResetObject();
            }
        }

        /// <summary>
        /// Delegates to the body, so a body must already exist.
        /// </summary>
        public override void SetVisible(bool visible)
        {
            Debug.Log("SetVisible : " + visible, this.gameObject);

            if (visible)
            {
                characterAutoAction.SetVisible();
            }
            else
            {
                characterAutoAction.SetInvisible();
            }
        }

        /// <summary>
        /// Marks the instance as pool-owned, so a later ResetObject recycles it instead of
        /// destroying it. SetupBody must run before SetupAnimationClip, which calls
        /// characterAutoAction. The trigger coroutine starts only when active, because Unity cannot
        /// start coroutines on an inactive GameObject.
        /// </summary>
        public virtual void SetupCharacter(string statusKey)
        {
            Debug.Log("SetupCharacter", this.gameObject);
            Debug.Log("statusKey : " + statusKey, this.gameObject);

            var gdeGameObjectStatus = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_ObjectStatusDataData>(statusKey);

            this._isObjectPoolObj = true;

            SetupBody(gdeGameObjectStatus);
            SetupAnimationClip(gdeGameObjectStatus);
            SetupCustomSetting(gdeGameObjectStatus);
            SetupDress(gdeGameObjectStatus);

            if (gameObject.activeSelf)
            {
                StartCoroutine(SetupTriggerIconAndTriggerBoxAndGossipUI());
            }
        }

        /// <summary>
        /// The same trigger, icon and gossip setup also runs whenever a SetupObject command
        /// executes on the view-model.
        /// </summary>
        public override void SetupObjectExecuted(SetupObjectCommand command)
        {
            base.SetupObjectExecuted(command);

            StartCoroutine(SetupTriggerIconAndTriggerBoxAndGossipUI());
        }

        /// <summary>
        /// Loads an optional prefab from Resources named after this GameObject; if none exists,
        /// nothing is added.
        /// </summary>
        protected virtual void SetupCustomSetting(GDEGame_ObjectStatusDataData gdeGameObjectStatus)
        {
            Debug.Log("SetupCustomSetting", this.gameObject);

            GameObject customObject = Resources.Load<GameObject>("Prefabs/Characters/CustomSettings/" + this.name);

            if (customObject == null)
            {
                return;
            }

            Transform oldCustomSetting = transform.Find("CustomSetting");
            if (oldCustomSetting != null)
            {
                oldCustomSetting.name = "CustomSettingOld";
                Destroy(oldCustomSetting.gameObject);
            }

            // This local hides the component's gameObject property inside the method, so the two
            // lines below act on the new instance; SetParent with false keeps the prefab's local
            // pose.
            GameObject gameObject = Instantiate(customObject);
            gameObject.transform.SetParent(transform, false);
            gameObject.name = "CustomSetting";
        }

        protected virtual void SetupBody(GDEGame_ObjectStatusDataData gdeGameObjectStatus)
        {
            Debug.Log("SetupBody : " + gdeGameObjectStatus.bodyType, this.gameObject);

            // An empty bodyType leaves the current body and its direction settings untouched.
            if (string.IsNullOrEmpty(gdeGameObjectStatus.bodyType))
            {
                Debug.LogWarningFormat("bodyType is empty or null. please input bodyType. ObjectName : {0}, Key : {1}", name, gdeGameObjectStatus.Key);
                return;
            }

            Debug.LogFormat(this.gameObject, "curBody : {0}, nextBody : {1}", bodyType, gdeGameObjectStatus.bodyType);
            if (body != null)
            {
                Debug.Log("body != null");
                // Same type: the body is reused, with its action reset and direction settings
                // re-applied from the new record. For example, A followed by A keeps the body,
                // while A followed by B destroys it and builds a new one.
                if (string.Equals(bodyType, gdeGameObjectStatus.bodyType))
                {
                    characterAutoAction.Reset();
                    characterAutoAction.characterDirectionType = MMTools.ConvertStringToEnum<CharacterDirectionType>(gdeGameObjectStatus.directionType);
                    characterAutoAction.isDirectionChangeAvailable = gdeGameObjectStatus.isDirectionChangeAvailable;
                    return;
                }
                else
                {
                    Debug.Log("Destroy Body", this.gameObject);
                    // Unity defers Destroy to the end of the frame, so the old body stays a child
                    // briefly alongside the new one.
                    Destroy(body.gameObject);
                }
            }

            Debug.Log("Instantiate Body : " + gdeGameObjectStatus.bodyType, this.gameObject);
            // The body prefab is loaded through ResourceManager with World cache lifetime and then
            // instantiated as a fresh copy.
            GameObject orgBody = AutoSingletonManager<ResourceManager>.Instance.Load<GameObject>("Prefabs/Characters/Bodies/", gdeGameObjectStatus.bodyType, ResourceManager.CacheLifeTime.World);
            GameObject copyBody = Instantiate(orgBody);

            body = copyBody.transform;
            body.SetParent(this.transform, false);

            _boneAni = body.GetComponent<BoneAnimation>();
            characterAutoAction = body.GetComponent<CharacterAutoAction>();
            characterAutoAction.Reset();
            characterAutoAction.characterDirectionType = MMTools.ConvertStringToEnum<CharacterDirectionType>(gdeGameObjectStatus.directionType);
            characterAutoAction.isDirectionChangeAvailable = gdeGameObjectStatus.isDirectionChangeAvailable;

            // bodyType is recorded only after the new body and its components are in place, so the
            // next comparison matches what actually exists.
            bodyType = gdeGameObjectStatus.bodyType;

            _polygonCollider2D = body.GetComponent<PolygonCollider2D>();

            body.name = "Body";
            Debug.Log("InstantiateBody Succuess", this.gameObject);
        }

        public virtual void SetupDress(GDEGame_ObjectStatusDataData gdeGameObjectStatus)
        {
        }

        public virtual void SetupDress(string paidDressName)
        {
        }

        /// <summary>
        /// An empty defaultAnimationName leaves whatever idle animation the body already had.
        /// </summary>
        protected virtual void SetupAnimationClip(GDEGame_ObjectStatusDataData gdeGameObjectStatus)
        {
            Debug.Log("SetupAnimationClip " + gdeGameObjectStatus.defaultAnimationName, this.gameObject);

            if (string.IsNullOrEmpty(gdeGameObjectStatus.defaultAnimationName))
            {
                Debug.Log("default animation is empty : " + gdeGameObjectStatus.Key, this.gameObject);
                return;
            }

            characterAutoAction.SetIdleAnimation(gdeGameObjectStatus.defaultAnimationName);

            Debug.Log("characterAutoAction.IdleAnimClipName : " + gdeGameObjectStatus.defaultAnimationName, this.gameObject);
        }

        /// <summary>
        /// Default does nothing; subclasses override it to build trigger icons, boxes and gossip
        /// UI.
        /// </summary>
        protected virtual IEnumerator SetupTriggerIconAndTriggerBoxAndGossipUI()
        {
            yield break;
        }

        public virtual void OnBarkStart(Transform actor)
        {
        }

        public virtual void OnBarkEnd(Transform actor)
        {
        }

        public virtual void OnBarkLine(Subtitle subtitle)
        {
        }
        #endregion method

        #region callback
        /// <summary>
        /// Passed to SetDestination; whether or not the destination was reached, it stops the agent
        /// and re-enables the obstacle.
        /// </summary>
        public void OnReached(bool isReached)
        {
            StopMove();
        }

        public void OnDestinationReached()
        {
        }

        public void OnDestinationInvalid()
        {
        }
        #endregion callback

        #region data callback
        /// <summary>
        /// Shows the bubble again only if a bark was still playing when event status ended.
        /// </summary>
        public override void OnGameStatusNormalChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusNormalChanged(data);

            if (_barkUI != null && _barkUI.IsPlaying)
            {
                _barkUI.Show();
            }
        }

        /// <summary>
        /// Hides any bubble while the game is in event status; the playing state is kept for the
        /// normal-status handler.
        /// </summary>
        public override void OnGameStatusEventChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusEventChanged(data);


            if (_barkUI != null)
            {
                _barkUI.Hide();
            }
        }
        #endregion data callback

        #region pool
        /// <summary>
        /// The removal command is always published first, so the game manager stops tracking this
        /// object whether it is recycled or destroyed.
        /// </summary>
        public override void ResetObject()
        {
            base.ResetObject();

            Debug.Log("ResetObjectForPooling", this.gameObject);
            Debug.LogFormat(this.gameObject, "isObjectPoolObj : {0}, isObjectInUse : {1}", _isObjectPoolObj, isObjectInUse);

            // GameManager에서 넣어준 캐릭터배열 삭제.
            RemoveItemInGameManagerCollectionCommand command = new RemoveItemInGameManagerCollectionCommand();
            command.CollectionType = CollectionType.Character;
            command.Item = this.gameObject;

            this.Publish(command);

            // Pooled instances stay in the scene with their body kept, so the next SetupCharacter
            // can reuse the body when the type matches; movement stops, the in-use flag clears and
            // the dress name is forgotten.
            if (_isObjectPoolObj)
            {
                // ObjectPool 오브젝트는 재활용
                StopMove();

                isObjectInUse = false;
                curDressName = null;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
        #endregion pool
    }
}
