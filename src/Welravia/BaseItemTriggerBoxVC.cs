/*
 * Runs an item's interaction zone. When the player's trigger collider enters, it finds which
 * conversations exist for the item, asks for the one that is currently valid, shows the trigger
 * icon and registers the item with the player as a possible target. Until Initialize has run,
 * entering only records that the player is inside. Initialize subscribes once to game events that
 * clear the cached choice and repeat the icon and target checks. Results are cached in two stages:
 * the comma-joined list of conversation titles, then the chosen ConversationInfo. The icon's
 * action starts that conversation by publishing a command picked by its type.
 */
using System.Collections.Generic;
using static MMTools;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using static Welravia.EncryptedStorage;

namespace Welravia
{
    public class BaseItemTriggerBoxVC : BaseItemTriggerBoxVCBase, IConversationTrigger
    {
        public TriggerBoxOffsetInfo[] triggerBoxOffsetInfos;
        /// <summary>
        /// Holds the valid conversation for this item, or null. Null hides the icon and blocks
        /// target registration. It is cleared whenever conversation conditions may have changed.
        /// </summary>
        public ConversationInfo ConversationInfo { get; set; }

        [HideInInspector]
        public BoxCollider2D boxCollider2D;

        /// <summary>
        /// Both histories use sequential order and live as long as this component, so repeated
        /// touches step on through the lines. The first is sent when the player gossips at the
        /// item, the second when the item gossips.
        /// </summary>
        private BarkHistory _objectGossipBarkHistory = new BarkHistory(BarkOrder.Sequential);
        private BarkHistory _gossipTouchBarkHistory = new BarkHistory(BarkOrder.Sequential);

        private Transform _trParent;
        private Transform _triggerIcon;
        private TriggerIconNewVC _triggerIconVC;

        /// <summary>
        /// Set on enter even before initialization, so a later Initialize can act on a player who
        /// is already inside.
        /// </summary>
        private bool _isPlayerInTriggerBox = false;
        private bool _isInitialized = false;

        private bool _isObjectGossiping = false;

        /// <summary>
        /// First cache stage: whether _availableConversationList has been built.
        /// </summary>
        private bool _isHasEventChecked = false;
        /// <summary>
        /// Second cache stage: whether a valid conversation has been requested since the last
        /// reset, whether or not one was found.
        /// </summary>
        private bool _isHasValidEventChecked = false;

        private string _availableConversationList;

        /// <summary>
        /// Handed to the trigger icon as its action; rebuilt each time a valid conversation is
        /// found.
        /// </summary>
        private UnityAction _actionValidConversation;
        /// <summary>
        /// True only while the player side reports this item as its closest target; passed along
        /// whenever the icon is shown or hidden.
        /// </summary>
        private bool _isClosestTarget;

        private BaseItemView _baseItemView;

        /// <summary>
        /// Drops the item from the player's target list so a disabled object is not left behind as
        /// a candidate.
        /// </summary>
        private void OnDisable()
        {
            if (_isPlayerInTriggerBox == true)
                RemoveObjectToPlayerTriggerBoxList();
        }

        public override void Awake()
        {
            base.Awake();

            // The parent item view is both the source of the subscribed events and the bus that
            // every command here is published on.
            View = transform.GetComponentInParent<BaseItemView>();
            if (View == null)
            {
                Debug.LogErrorFormat("Could not find BaseItemView in parent : {0}", transform.parent.name);
            }
			
			_baseItemView = View as BaseItemView;

            _trParent = transform.parent;
            // The icon is a sibling named TriggerIcon under the same parent; its TriggerIconNewVC
            // does all showing and hiding.
            _triggerIcon = transform.parent.Find("TriggerIcon");
            _triggerIconVC = _triggerIcon.GetComponent<TriggerIconNewVC>();

            boxCollider2D = transform.GetOrAddComponent<BoxCollider2D>();
        }

        public void Initialize()
        {
            Debug.Log("Initialize", this.transform.parent.gameObject);
            Debug.Log("_isInitialized : " + _isInitialized, this.transform.parent.gameObject);

            // Subscriptions are made once, but the icon and target checks run on every call.
            if (_isInitialized == false)
            {
                SubscribeEvent();
                _isInitialized = true;
            }

            CheckAndSetTriggerIconActive();
            CheckAndAddObjectToPlayerTriggerBoxList();
        }

        private void SubscribeEvent()
        {
            // An item with no conversations gets no subscriptions. _isInitialized is still set
            // afterwards, so Initialize never tries again.
            if (HasEvent() == false)
                return;

            // Every subscription is disposed with the item view. Most are also filtered on
            // isObjectInUse, so views not in use ignore them.
            _baseItemView.OnEvent<ResetAllDataEvent>()
                .Where(a => _baseItemView.isObjectInUse && a.State == ResetAllDataEventState.Ready)
                .Subscribe(_ =>
                {
                    ResetAtConversationConditionChanged();
                })
                .DisposeWith(_baseItemView);

            // Back in Normal with the player still inside, the icon and the target registration
            // are restored.
            _baseItemView.OnEvent<GameStatusChangedEvent>()
                .Where(a => _baseItemView.isObjectInUse && _isPlayerInTriggerBox == true && a.Status == GameStatus.Normal)
                .Subscribe(_ =>
                {
                    CheckAndSetTriggerIconActive();
                    CheckAndAddObjectToPlayerTriggerBoxList();
                })
                .DisposeWith(_baseItemView);

            // While an event runs, the item stops being a target and its icon is hidden, but
            // _isPlayerInTriggerBox is kept so the Normal handler can restore both.
            _baseItemView.OnEvent<GameStatusChangedEvent>()
                .Where(a => _baseItemView.isObjectInUse && _isPlayerInTriggerBox == true && a.Status == GameStatus.Event)
                .Subscribe(_ =>
                {
                    RemoveObjectToPlayerTriggerBoxList();
                    _triggerIconVC.SetTriggerIconActive(false, _isClosestTarget);
                })
                .DisposeWith(_baseItemView);

            // Ending a Quest or Direction conversation may change which conversation is valid, so
            // the choice is cleared. The next check publishes FindValidConversationCommand again.
            _baseItemView.OnEvent<ConversationEvent>()
                .Where(a => a.State == ConversationEventState.End && _baseItemView.isObjectInUse &&
                            (a.EventType == EventType.Quest || a.EventType == EventType.Direction))
                .Subscribe(_ =>
                {
                    ResetAtConversationConditionChanged();
                })
                .DisposeWith(_baseItemView);

            _baseItemView.OnEvent<ClosestTargetInTriggerBoxChangedEvent>()
                .Where(_ => _baseItemView.isObjectInUse && _isPlayerInTriggerBox == true)
                .Subscribe(a =>
                {
                    // Matching is by GameObject name, and a null target clears the flag.
                    _isClosestTarget = a.target != null && string.Equals(a.target.name, _baseItemView.gameObject.name);
                    Debug.Log("isClosestTarget : " + _isClosestTarget);

                    CheckAndSetTriggerIconActive();
                })
                .DisposeWith(_baseItemView);

            // Not filtered on isObjectInUse. The icon refresh calls HasValidEvent, which asks
            // again for a valid conversation right away.
            _baseItemView.OnEvent<MinigameConversationEndEvent>()
                .Subscribe(_ =>
                {
                    ResetAtConversationConditionChanged();
                    CheckAndSetTriggerIconActive();
                })
                .DisposeWith(_baseItemView);

            // Buying the one product ID compared here can change which conversations are valid, so
            // the choice is cleared and the icon is re-evaluated.
            _baseItemView.OnEvent<IAPPurchasedNonConsumableProductEvent>()
                .Where(a => string.Equals(a.productID, "dorvivex.jekyllandhyde.package1"))
                .Subscribe(_ =>
                {
                    ResetAtConversationConditionChanged();
                    CheckAndSetTriggerIconActive();
                })
                .DisposeWith(_baseItemView);

            // Only in debug builds can debug tools change condition data and force a new check.
            if (Debug.isDebugBuild == true)
            {
                _baseItemView.OnEvent<EventConditionDataChangedFromDebugEvent>()
                    .Where(_ => _baseItemView.isObjectInUse)
                    .Subscribe(_ =>
                    {
                        ResetAtConversationConditionChanged();
                    })
                    .DisposeWith(_baseItemView);
            }
        }

        /// <summary>
        /// Clears both cache stages, so the conversation list is rebuilt as well as the valid
        /// choice.
        /// </summary>
        private void Reset()
        {
            Debug.Log("Reset", this.transform.parent.gameObject);

            _isPlayerInTriggerBox = false;
            _isHasEventChecked = false;
            ResetAtConversationConditionChanged();
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            Debug.Log("OnTriggerEnter2D", this.transform.parent.gameObject);
            Debug.LogFormat(transform.parent.gameObject, "Object : {0}, targetObject : {1}", transform.parent.name, col.transform.parent.name);

            // Other colliders leave the flag alone, and the checks below still depend on it.
            if (col.CompareTag("PlayerTriggerBox") == true)
                _isPlayerInTriggerBox = true;

            Debug.LogFormat(transform.parent.gameObject, "_isPlayerInTriggerBox : {0}, _isEventConditionUpdated : {1}", _isPlayerInTriggerBox, _isHasValidEventChecked);

            // Before Initialize only the flag is recorded; Initialize runs the checks later.
            if (_isInitialized == false)
                return;

            CheckAndSetTriggerIconActive();
            CheckAndAddObjectToPlayerTriggerBoxList();
        }

        private void OnTriggerExit2D(Collider2D col)
        {
            Debug.Log("OnTriggerExit2D", transform.parent.gameObject);
            Debug.LogFormat(transform.parent.gameObject, "Object : {0}, targetObject : {1}", transform.parent.name, col.transform.parent.name);

            if (col.CompareTag("PlayerTriggerBox") == false)
                return;

            _isPlayerInTriggerBox = false;

            RemoveObjectToPlayerTriggerBoxList();
            // RemoveObjectToPlayerTriggerBoxList has already cleared _isClosestTarget, so the icon
            // is hidden with false.
            _triggerIconVC.SetTriggerIconActive(false, _isClosestTarget);
        }

        private void RemoveObjectToPlayerTriggerBoxList()
        {
            _baseItemView.Publish(new RemoveTargetInTriggerBoxListCommand
            {
                target = _baseItemView.gameObject
            });

            // An item that has left the target list can no longer be the closest target.
            _isClosestTarget = false;
        }

        public void CheckAndSetTriggerIconActive()
        {
            if (CanShowTriggerIcon() == true)
            {
                // The icon gets the current info and action before it is shown, so a click runs
                // the latest conversation.
                _triggerIconVC.SetupTriggerIcon(ConversationInfo, _actionValidConversation);
                _triggerIconVC.SetTriggerIconActive(true, _isClosestTarget);
            }
            else
                _triggerIconVC.SetTriggerIconActive(false, _isClosestTarget);
        }

        private void CheckAndAddObjectToPlayerTriggerBoxList()
        {
            // Needs the same conditions as the icon except _isObjectGossiping, which OnBarkStart
            // and OnBarkEnd handle themselves.
            if (GameManager.GameStatus == GameStatus.Normal && _isPlayerInTriggerBox == true && HasValidEvent() == true)
                _baseItemView.Publish(new AddTargetInTriggerBoxListCommand
                {
                    target = _baseItemView.gameObject
                });
        }

        private bool CanShowTriggerIcon()
        {
            Debug.Log("CanShowTriggerIcon", this.transform.parent.gameObject);

            // Short-circuit order means HasValidEvent, which may publish a command, is reached
            // only in Normal status with the player inside and no gossip running.
            return GameManager.GameStatus == GameStatus.Normal && _isPlayerInTriggerBox == true &&
                   _isObjectGossiping == false && HasValidEvent();
        }

        private bool HasEvent()
        {
            Debug.Log("HasEvent", this.transform.parent.gameObject);
            Debug.Log("isHasEventChecked : " + _isHasEventChecked, this.transform.parent.gameObject);

            // The list is built once and kept until Reset clears _isHasEventChecked.
            if (_isHasEventChecked == false)
            {
                _availableConversationList = GetAvailableEventList();
                _isHasEventChecked = true;
            }

            Debug.Log("availableEventList : " + _availableConversationList, this.transform.parent.gameObject);

            // An empty join result, meaning no conversations were found, counts as no event.
            return string.IsNullOrEmpty(_availableConversationList) == false;
        }

        public bool HasValidEvent()
        {
            Debug.Log("HasValidEvent", this.transform.parent.gameObject);

            if (HasEvent() == true)
            {
                if (_isHasValidEventChecked == false)
                {
                    // The command carries this object as Sender, and ConversationInfo is read
                    // right after Publish. A result is seen here only if it is filled before
                    // Publish returns.
                    _baseItemView.Publish(new FindValidConversationCommand
                    {
                        AvailableConversationList = _availableConversationList,
                        Sender = this
                    });


                    if (ConversationInfo != null)
                    {
                        SetValidConversationAction(ConversationInfo);
                        _triggerIconVC.SetupTriggerIcon(ConversationInfo, _actionValidConversation);
                    }

                    // Set even when nothing was found. Example: no valid conversation gives
                    // ConversationInfo null, so later calls return false without publishing until
                    // ResetAtConversationConditionChanged runs.
                    _isHasValidEventChecked = true;
                }
            }
            else
                ConversationInfo = null;

            Debug.LogFormat(transform.parent.gameObject, "ValidEventName : {0}", ConversationInfo == null ? null : ConversationInfo.ConversationName);

            return ConversationInfo != null;
        }

        private void ResetAtConversationConditionChanged()
        {
            // Only the second cache stage is cleared; the list of existing conversations is kept.
            _isHasValidEventChecked = false;
            ConversationInfo = null;
        }

        /// <summary>
        /// Builds titles as prefix/name in a fixed order. Example: an item named Lamp with Quest
        /// and Direction conversations gives "Quest/Lamp,Direction/Lamp"; an item with none gives
        /// an empty string.
        /// </summary>
        private string GetAvailableEventList()
        {
            Debug.Log("GetAvailableEventList", this.transform.parent.gameObject);

            List<string> availbleEventList = new List<string>();

            Actor actor = DialogueManager.MasterDatabase.GetActor(BaseItem.Name);
            if (DialogueManager.MasterDatabase.GetConversation("Minigame" + "/" + BaseItem.Name) != null)
                availbleEventList.Add("Minigame" + "/" + BaseItem.Name);

            if (DialogueManager.MasterDatabase.GetConversation("Quest" + "/" + BaseItem.Name) != null)
                availbleEventList.Add("Quest" + "/" + BaseItem.Name);

            if (DialogueManager.MasterDatabase.GetConversation("Direction" + "/" + BaseItem.Name) != null)
                availbleEventList.Add("Direction" + "/" + BaseItem.Name);

            // Gallery is added from the actor's HaveGallery field, without looking up a
            // conversation.
            if (actor != null && actor.LookupBool("HaveGallery") == true)
                availbleEventList.Add("Gallery" + "/" + BaseItem.Name);

            if (DialogueManager.MasterDatabase.GetConversation("GossipTouch" + "/" + BaseItem.Name) != null)
                availbleEventList.Add("GossipTouch" + "/" + BaseItem.Name);

            if (DialogueManager.MasterDatabase.GetConversation("GossipTouchPlayer" + "/" + BaseItem.Name) != null)
                availbleEventList.Add("GossipTouchPlayer" + "/" + BaseItem.Name);

            return string.Join(",", availbleEventList.ToArray());
        }

        private void SetValidConversationAction(ConversationInfo conversationInfo)
        {
            Debug.Log("SetValidEventAction", this.transform.parent.gameObject);
            Debug.LogFormat("eventName : " + conversationInfo.ConversationName, this.transform.parent.gameObject);

            // The closure captures the passed info. The action keeps starting that conversation
            // until this method runs again.
            _actionValidConversation = () =>
            {
                // The player turns toward the item in a coroutine while the conversation command
                // is published straight away.
                StartCoroutine(Player.LookAt(transform));
                StartConversation(conversationInfo);
            };
        }

        void StartConversation(ConversationInfo conversationInfo)
        {
            Debug.Log("StartConversation : " + conversationInfo.ConversationName, this.transform.parent.gameObject);

            // The command depends on the type. Only player gossip names a listener, and each
            // gossip kind uses its own bark history.
            if (conversationInfo.ConversationType == ConversationType.GossipTouchPlayer)
            {
                _baseItemView.Publish(new StartPlayerGossipCommand
                {
                    conversationTitle = conversationInfo.ConversationName,
                    speaker = Player.transform,
                    listener = _trParent,
                    barkHistory = _objectGossipBarkHistory
                });
            }
            else if (conversationInfo.ConversationType == ConversationType.GossipTouch)
            {
                _baseItemView.Publish(new StartNPCGossipCommand
                {
                    conversationTitle = conversationInfo.ConversationName,
                    speaker = _trParent,
                    barkHistory = _gossipTouchBarkHistory
                });
            }
            else if (conversationInfo.ConversationType == ConversationType.Minigame)
            {
                _baseItemView.Publish(new StartMinigameConversationCommand
                {
                    ConversationInfo = conversationInfo
                });
            }
            else
            {
                // Every type other than the three above is sent as an EventInfo through the `as`
                // cast.
                _baseItemView.Publish(new StartEventCommand
                {
                    EventInfo = conversationInfo as EventInfo
                });
            }
        }

        private void OnBarkStart(Transform actor)
        {
            Debug.Log("OnBarkStart", gameObject.transform.parent.gameObject);

            // Acts only while the player is inside. Setting _isObjectGossiping first makes
            // CanShowTriggerIcon false, so the refresh hides the icon.
            if (_isPlayerInTriggerBox == true)
            {
                _isObjectGossiping = true;
                RemoveObjectToPlayerTriggerBoxList();
                CheckAndSetTriggerIconActive();
            }
        }

        private void OnBarkEnd(Transform actor)
        {
            Debug.Log("OnBarkEnd", gameObject.transform.parent.gameObject);

            // Restores state only if OnBarkStart set the flag, so a bark that began with the
            // player outside changes nothing when it ends.
            if (_isObjectGossiping == true)
            {
                _isObjectGossiping = false;
                CheckAndSetTriggerIconActive();
                CheckAndAddObjectToPlayerTriggerBoxList();
            }
        }
    }
} /*Welravia*/
