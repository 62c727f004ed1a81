/*
 * Shows or hides an NPC's interaction icon and registers the NPC as a player target. The decision
 * depends on whether the player's trigger box overlaps this collider, on the game status, and on
 * whether the dialogue database yields a valid conversation for this NPC. Unity trigger callbacks
 * and the subscribed events all lead into CheckAndSetTriggerIconActive and the add/remove target
 * commands, which consult HasValidConversation. That check is cached in two stages: the candidate
 * title list is built once until Reset, and the valid ConversationInfo is looked up once until a
 * condition change clears it. Awake must run before Initialize, which subscribes the events once
 * and then refreshes state.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using uFrame.MVVM;
using UnityEngine.UI;
using uFrame.Kernel;
using UniRx;

namespace Welravia
{
    public class BaseNPCTriggerBoxVC : BaseNPCTriggerBoxVCBase, IConversationTrigger
    {
        public TriggerBoxOffsetInfo[] triggerBoxOffsetInfos;

        /// <summary>
        /// Assigned in Awake with GetOrAddComponent, so one is created if the object has none.
        /// </summary>
        [HideInInspector]
        public BoxCollider2D boxCollider2D;    // Should not change the inspector

        private TriggerIconNewVC _triggerIconVC;
        /// <summary>
        /// True only while a collider tagged PlayerTriggerBox is inside; every icon and target-list
        /// check requires it.
        /// </summary>
        private bool _isPlayerInTriggerBox;
        private bool _isInitialized;
        /// <summary>
        /// Set while a touch-gossip bark started by the player is running, so the icon stays hidden
        /// until the bark ends.
        /// </summary>
        private bool _isTouchGossiping;
        /// <summary>
        /// Guards the cached _availableConversationList; only Reset clears it.
        /// </summary>
        private bool _didCheckConversationExists;
        /// <summary>
        /// Guards the cached ConversationInfo lookup; cleared by
        /// ResetAtConversationConditionChanged on any condition change.
        /// </summary>
        private bool _didCheckValidConversationExists;
        private BarkHistory _gossipTouchBarkHistory = new BarkHistory(BarkOrder.RoundRobin);
        /// <summary>
        /// Comma-joined candidate titles, for example "Quest/Name,GossipTouch/Name"; null or empty
        /// means none.
        /// </summary>
        private string _availableConversationList;
        /// <summary>
        /// Callback handed to the icon; it is rebuilt whenever a new valid ConversationInfo is
        /// found.
        /// </summary>
        private UnityEngine.Events.UnityAction _actionValidConversation;
        /// <summary>
        /// True when the last closest-target event named this NPC; passed to the icon and cleared
        /// on removal from the target list.
        /// </summary>
        private bool _isClosestTarget;
        private BaseNPCView _baseNPCView;

        public ConversationInfo ConversationInfo { get; set; }

        void OnDisable()
        {
            Debug.Log("OnDisable");
            // The NPC is only added to the player's list while the player is inside, so removal is
            // only needed in that case.
            if(_isPlayerInTriggerBox)
            {                
                RemoveObjectToPlayerTriggerBoxList();
            }
        }
        public override void Awake()
        {
            base.Awake();

            // Get view's reference
            View = transform.GetComponentInParent<BaseNPCView>();
            if(View == null)
            {
                Debug.LogError("Could not find BaseNPCView in parent");
            }
            // Every subscription and publish below goes through this reference.
            _baseNPCView = View as BaseNPCView;

            // Get component in children
            var tempTransform = transform.parent.Find("TriggerIcon");
            // Looks for an object named "TriggerIcon" under the parent, a sibling of this trigger
            // box, not a child of it.
            _triggerIconVC = tempTransform.GetComponent<TriggerIconNewVC>();

            // Get, set and hide component's reference
            boxCollider2D = transform.GetOrAddComponent<BoxCollider2D>();            
        }

        public void Initialize()
        {
            Debug.Log("Initialize");

            // Subscriptions are made only on the first call; later calls only refresh the icon and
            // the target list.
            if (!_isInitialized)
            {
                Debug.Log("_isInitialized == false");
                SubscribeEvent();

                _isInitialized = true;
            }

            CheckAndSetTriggerIconActive();
            CheckAndAddObjectToPlayerTriggerBoxList();
        }

        private void SubscribeEvent()
        {
            Debug.Log("SubscribeEvent");

            // Subscribe ResetAllDataEvent event
            _baseNPCView.OnEvent<ResetAllDataEvent>()
                .Where(a => _baseNPCView.isObjectInUse && 
                a.State == ResetAllDataEventState.Ready)
                .Subscribe(_ =>
                {
                    // A ready reset of all data only drops the cached valid conversation; it is
                    // recomputed on the next check.
                    ResetAtConversationConditionChanged();
                })
                .DisposeWith(_baseNPCView);

            // Subscribe GameStatusChangedEvent event
            _baseNPCView.OnEvent<GameStatusChangedEvent>()
                .Where(a => _baseNPCView.isObjectInUse && 
                _isPlayerInTriggerBox && 
                a.Status == GameStatus.Normal)
                .Subscribe(a =>
                {
                    // Runs only when the status becomes Normal while the player is inside, so the
                    // icon reflects the new status at once.
                    CheckAndSetTriggerIconActive();

                    // Re-add only when returning from Event, because entering Event removed the
                    // NPC from the target list.
                    if (a.PrevStatus == GameStatus.Event)
                    {
                        CheckAndAddObjectToPlayerTriggerBoxList();
                    }
                })
                .DisposeWith(_baseNPCView);

            _baseNPCView.OnEvent<GameStatusChangedEvent>()
                .Where(a => _baseNPCView.isObjectInUse &&
                _isPlayerInTriggerBox && 
                a.Status == GameStatus.Event)
                .Subscribe(_ =>
                {
                    // Switching to Event status withdraws the NPC as a target and hides the icon
                    // while the player is still inside.
                    RemoveObjectToPlayerTriggerBoxList();
                    _triggerIconVC.SetTriggerIconActive(false, _isClosestTarget);
                })
                .DisposeWith(_baseNPCView);
            
            // Subscribe ConversationEvent event
            _baseNPCView.OnEvent<ConversationEvent>()
                .Where(a => a.State == ConversationEventState.End && _baseNPCView.isObjectInUse && (a.EventType == EventType.Quest || a.EventType == EventType.Direction))
                .Subscribe(_ =>
                {
                    // Only the end of Quest or Direction conversations invalidates the cache;
                    // other conversation types leave it untouched.
                    ResetAtConversationConditionChanged();
                })
                .DisposeWith(_baseNPCView);

            // Subscribe MinigameConversationEndEvent event
            _baseNPCView.OnEvent<MinigameConversationEndEvent>()
                .Where(_ => _baseNPCView.isObjectInUse)
                .Subscribe(_ =>
                {
                    // After a minigame conversation the cache is cleared and the icon is
                    // recomputed immediately.
                    ResetAtConversationConditionChanged();
                    CheckAndSetTriggerIconActive();
                })
                .DisposeWith(_baseNPCView);

            // Subscribe IAP purchased event
            _baseNPCView.OnEvent<EncryptedStorage.IAPPurchasedNonConsumableProductEvent>()
                .Where(a => string.Equals(a.productID, "dorvivex.jekyllandhyde.package1"))
                .Subscribe(_ =>
                {
                    // Only a purchase with this exact product ID triggers it; unlike the other
                    // handlers it has no isObjectInUse filter.
                    ResetAtConversationConditionChanged();
                    CheckAndSetTriggerIconActive();
                })
                .DisposeWith(_baseNPCView);

            // Subscribe NPCVC ClosetTargetChangedEvent
            _baseNPCView.OnEvent<ClosestTargetInTriggerBoxChangedEvent>()
                .Where(_ => _baseNPCView.isObjectInUse && 
                _isPlayerInTriggerBox)
                .Subscribe(a =>
                {
                    // Matching is by GameObject name, so any NPC whose view shares the target's
                    // name counts as closest; a null target clears the flag.
                    _isClosestTarget = a.target != null && string.Equals(a.target.name, _baseNPCView.name);

                    Debug.Log("isClosestTarget : " + _isClosestTarget);
                    CheckAndSetTriggerIconActive();                
                })
                .DisposeWith(_baseNPCView);

            // Subscribe DebugEvent event
            if (Debug.isDebugBuild)
            {
                // Subscribed only in debug builds; it lets debug edits of event conditions
                // invalidate the cached conversation.
                _baseNPCView.OnEvent<EventConditionDataChangedFromDebugEvent>()
                    .Where(_ => _baseNPCView.isObjectInUse)
                    .Subscribe(_ => {
                        ResetAtConversationConditionChanged();
                    })
                    .DisposeWith(_baseNPCView);
            }            
        }

        public void Reset()
        {
            Debug.Log("Reset");
            // Unlike a condition change, Reset also drops the cached candidate list, so the next
            // HasConversation queries the database again.
            _isPlayerInTriggerBox = false;
            _didCheckConversationExists = false;
            ResetAtConversationConditionChanged();
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            Debug.Log("OnTriggerEnter2D", transform.parent.gameObject);
            Debug.LogFormat(transform.parent.gameObject, "Object : {0}, ColliderObject : {1}", transform.parent.name, col.transform.parent.name);

            // Only the player's trigger box sets the flag, but any entering collider still runs
            // the refresh below using the current flag.
            if (col.CompareTag("PlayerTriggerBox"))
            {
                _isPlayerInTriggerBox = true;
            }

            Debug.LogFormat("_isPlayerInTriggerBox : {0}, _isHasValidEventChecked : {1}", _isPlayerInTriggerBox, _didCheckValidConversationExists);
            // Check and enable icon
            if (!_isInitialized)
                return;

            // Reached only after Initialize; before that, entry only records presence, and
            // Initialize performs these two refreshes itself.
            CheckAndSetTriggerIconActive();
            CheckAndAddObjectToPlayerTriggerBoxList();
        }        

        private void OnTriggerExit2D(Collider2D col)
        {
            Debug.Log("OnTriggerExit2D", transform.parent.gameObject);
            Debug.LogFormat(transform.parent.gameObject, "Object : {0}, ColliderObject : {1}", transform.parent.name, col.transform.parent.name);

            if (col.CompareTag("PlayerTriggerBox"))
            {
                _isPlayerInTriggerBox = false;
            }            

            // Runs on any collider's exit while the player is outside, so a non-player exit also
            // re-sends the removal and hides the icon.
            if (!_isPlayerInTriggerBox)
            {
                RemoveObjectToPlayerTriggerBoxList();
                _triggerIconVC.SetTriggerIconActive(false, _isClosestTarget);
            }
        }

        private void RemoveObjectToPlayerTriggerBoxList()
        {
            _baseNPCView.Publish(new RemoveTargetInTriggerBoxListCommand
            {
                target = _baseNPCView.gameObject
            });
            // Removal from the list ends closest status until a new
            // ClosestTargetInTriggerBoxChangedEvent names this NPC again.
            _isClosestTarget = false;
        }

        private void CheckAndAddObjectToPlayerTriggerBoxList()
        {
            Debug.Log("CheckAndAddObjectToPlayerTriggerBoxList", transform.parent.gameObject);
            Debug.LogFormat(transform.parent.gameObject, "GameStatus : {0}, _isPlayerInTriggerBox : {1}, _isHasValidEventChecked : {2}", MMTools.GameManager.GameStatus, _isPlayerInTriggerBox, _didCheckValidConversationExists);
            
            // HasValidConversation comes last, so the costly lookup is skipped when the status is
            // not Normal or the player is outside.
            if (MMTools.GameManager.GameStatus == GameStatus.Normal && _isPlayerInTriggerBox && HasValidConversation())
            {
                _baseNPCView.Publish(new AddTargetInTriggerBoxListCommand
                {
                    target = _baseNPCView.gameObject
                });
            }
        }

        public void CheckAndSetTriggerIconActive()
        {
            if (CanShowTriggerIcon())
            {
                // The icon is set up again each time it is shown, so it always uses the current
                // ConversationInfo and callback.
                _triggerIconVC.SetupTriggerIcon(ConversationInfo, _actionValidConversation);
                _triggerIconVC.SetTriggerIconActive(true, _isClosestTarget);
            }
            else
            {
                _triggerIconVC.SetTriggerIconActive(false, _isClosestTarget);
            }
        }

        private bool CanShowTriggerIcon()
        {
            Debug.Log("CanShowTriggerIcon", gameObject.transform.parent.gameObject);
            // Order matters: the cheap flags short-circuit before HasValidConversation, and a
            // running touch gossip keeps the icon hidden.
            if (_isPlayerInTriggerBox && MMTools.GameManager.GameStatus == GameStatus.Normal && !_isTouchGossiping && HasValidConversation())
            {
                Debug.Log("return true", gameObject.transform.parent.gameObject);
                return true;
            }
            Debug.Log("return false", gameObject.transform.parent.gameObject);
            return false;
        }

        private bool HasConversation()
        {
            Debug.Log("HasConversation", gameObject.transform.parent.gameObject);
            // The list is built once and reused; both a null result (actor missing) and an empty
            // string count as no conversation.
            if (!_didCheckConversationExists)
            {
                _availableConversationList = GetAvailableConverastionList();
                _didCheckConversationExists = true;
            }

            Debug.Log("availableEventList : " + _availableConversationList, gameObject.transform.parent.gameObject);
            return (!string.IsNullOrEmpty(_availableConversationList));
        }

        // HasValidConversation() is very expensivce
        public bool HasValidConversation()
        {
            Debug.Log("HasValidConversation", gameObject.transform.parent.gameObject);
            if (HasConversation())
            {
                // The lookup is published at most once per invalidation, and ConversationInfo is
                // read right after Publish returns, with this object as Sender.
                if (!_didCheckValidConversationExists)
                {
                    _baseNPCView.Publish(new FindValidConversationCommand
                    {
                        AvailableConversationList = _availableConversationList,
                        Sender = this
                    });
                    if (ConversationInfo != null)
                    {
                        // The callback is built before the icon setup so the icon receives the
                        // action for this conversation.
                        SetValidConversationAction(ConversationInfo);
                        _triggerIconVC.SetupTriggerIcon(ConversationInfo, _actionValidConversation);
                    }
                    _didCheckValidConversationExists = true;
                }
            }
            else
            {
                // Without candidates there can be no valid conversation, so any earlier result is
                // dropped.
                ConversationInfo = null;
            }            

            Debug.LogFormat(gameObject.transform.parent.gameObject, "ValidEventName : {0}", ConversationInfo == null ? null : ConversationInfo.ConversationName);
            return (ConversationInfo != null);
        }

        private void ResetAtConversationConditionChanged()
        {
            // The candidate list stays cached here; only Reset clears it.
            _didCheckValidConversationExists = false;
            ConversationInfo = null;
        }

        private string GetAvailableConverastionList()
        {
            Debug.Log("GetAvailableConverastionList");
            List<string> tempList = new List<string>();

            // Check database actor
            var tempActor = DialogueManager.MasterDatabase.GetActor(BaseNPC.Name);
            // Returning null makes HasConversation report false, so the NPC never shows an icon or
            // becomes a target.
            if (tempActor == null)
            {
                Debug.LogWarning("Could not find this actor in dialogue database");
                return null;
            }

            // Check quest conversation
            var tempConversation = DialogueManager.MasterDatabase.GetConversation("Quest/" + BaseNPC.Name);
            if (tempConversation != null)
            {
                tempList.Add("Quest/" + BaseNPC.Name);
            }

            // Check direction conversation
            tempConversation = DialogueManager.MasterDatabase.GetConversation("Direction/" + BaseNPC.Name);
            if (tempConversation != null)
            {
                tempList.Add("Direction/" + BaseNPC.Name);
            }

            // Check gallery conversation
            var temDialogueEntry = tempActor.LookupBool("HaveGallery");
            // Gallery is added from the actor's HaveGallery field alone; no Gallery conversation
            // is looked up.
            if (temDialogueEntry)
            {
                tempList.Add("Gallery/" + BaseNPC.Name);
            }

            // Check who said gossip conversation
            tempConversation = DialogueManager.MasterDatabase.GetConversation("GossipTouch/" + BaseNPC.Name);
            if (tempConversation != null)
            {
                tempList.Add("GossipTouch/" + BaseNPC.Name);
            }

            // Example: with only "Quest/Ann" and "GossipTouch/Ann" found and HaveGallery false,
            // the result is "Quest/Ann,GossipTouch/Ann"; if nothing is found it is "".
            return string.Join(",", tempList.ToArray());
        }

        private void SetValidConversationAction(ConversationInfo conversationInfo)
        {
            Debug.Log("SetValidConversationAction");
            Debug.LogFormat("eventName : {0}", conversationInfo.ConversationName);

            // The lambda captures the conversationInfo passed in, so a later change to the
            // property does not alter an action that is already installed.
            _actionValidConversation = () => {

                // The player's turn toward this trigger box runs as a coroutine, and the
                // conversation is started without waiting for it to finish.
                StartCoroutine(MMTools.Player.LookAt(transform));
                StartConversation(conversationInfo); 
            };
        }

        private void StartConversation(ConversationInfo conversationInfo)
        {
            Debug.Log("ConversationName : " + conversationInfo.ConversationName);
            // GossipTouch conversations are started as a bark that shares this NPC's round-robin
            // history; every other type is sent as an event, cast to EventInfo.
            if (conversationInfo.ConversationType == ConversationType.GossipTouch)
            {
                _baseNPCView.Publish(new StartNPCGossipCommand
                {
                    conversationTitle = conversationInfo.ConversationName,
                    speaker = transform.parent,
                    barkHistory = _gossipTouchBarkHistory,
                });
            }
            else
            {
                _baseNPCView.Publish(new StartEventCommand{ EventInfo = conversationInfo as EventInfo});
            }
        }
        #region For interface IConversationTrigger implemented
        private void OnBarkStart(Transform actor)
        {
            Debug.Log("OnBarkStart");

            // Only a bark while the player is inside counts: the NPC faces the player, leaves the
            // target list, and the icon is hidden through _isTouchGossiping.
            if (_isPlayerInTriggerBox)
            {
                _isTouchGossiping = true;
                StartCoroutine(_baseNPCView.LookAt(MMTools.Player.transform));
                RemoveObjectToPlayerTriggerBoxList();
                CheckAndSetTriggerIconActive();
            }
        }

        private void OnBarkEnd(Transform actor)
        {
            Debug.Log("OnBarkEnd");
            // Undoes OnBarkStart only if it took effect, then restores the icon and re-adds the
            // NPC when the conditions still hold.
            if (_isTouchGossiping)
            {
                _isTouchGossiping = false;
                CheckAndSetTriggerIconActive();
                CheckAndAddObjectToPlayerTriggerBoxList();
            }
        }
        #endregion
    }
}
