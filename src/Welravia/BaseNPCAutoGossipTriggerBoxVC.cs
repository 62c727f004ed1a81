/*
 * Shows an NPC's name and starts its automatic gossip when the player's trigger collider enters
 * the NPC's box. Initialize subscribes once to game events and sets up the name canvas and text
 * style. Until it has run, entering only records that the player is inside. Whether a GossipAuto
 * conversation exists is cached until Reset. Whether it has a valid entry is cached until a reset
 * or a condition-changing event clears it. OnEnable calls Reset, so each enable starts from a
 * clean state.
 */
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UniRx;
using UnityEngine;
using static MMTools;

namespace Welravia
{
    public class BaseNPCAutoGossipTriggerBoxVC : BaseNPCAutoGossipTriggerBoxVCBase
    {
        /// <summary>
        /// Sequential and kept for the component's lifetime, so each entry continues the gossip
        /// lines in order instead of restarting.
        /// </summary>
        private BarkHistory _autoGossipBarkHistory = new BarkHistory(BarkOrder.Sequential);

        private Transform _trParent;
        private string _autoGossipEventName;

        /// <summary>
        /// Set on enter even before initialization. Exit clears it and hides the name.
        /// </summary>
        private bool _isPlayerInTriggerBox = false;
        private bool _isInitialized = false;

        /// <summary>
        /// Cached result of the valid-entry check; meaningful only while
        /// _isHasValidAutoGossipEventChecked is true.
        /// </summary>
        private bool _hasVaildAutoGossipEvent = false;
        private bool _hasAutoGossipEvent = false;
        private bool _isHasAutoGossipEventChecked = false;
        private bool _isHasValidAutoGossipEventChecked = false;

        private Canvas _canvasNameUI;
        private BaseNPCView _baseNPCView;

        public override void Awake()
        {
            base.Awake();

            // Looked up as BaseObjectView and then cast with `as` to BaseNPCView. Every
            // subscription and command here uses the cast result.
            View = transform.GetComponentInParent<BaseObjectView>();
            if (View == null)
            {
                Debug.LogError("Could not find BaseObjectView in parent");
            }
			
			_baseNPCView = View as BaseNPCView;
            _trParent = transform.parent;
        }

        void OnEnable()
        {
            Reset();
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            Debug.Log("[OnTriggerEnter2D]", this.transform.parent.gameObject);

            // Colliders without the player tag are ignored completely.
            if (col.CompareTag("PlayerTriggerBox") == false)
                return;

            _isPlayerInTriggerBox = true;

            if (_isInitialized == false)
                return;

            // Outside Normal status the enter only sets the flag; neither the name nor the gossip
            // appears.
            if (GameManager.GameStatus == GameStatus.Normal)
            {
                CheckAndShowName();

                // Gossip starts on every entry while the conversation stays valid, because nothing
                // here stops a repeat.
                if (HasValidAutoGossipConversation())
                    StartAutoGossip();
            }
        }

        private void OnTriggerExit2D(Collider2D col)
        {
            Debug.Log("[OnTriggerExit2D]", transform.parent.gameObject);

            if (col.CompareTag("PlayerTriggerBox") == true)
            {
                _isPlayerInTriggerBox = false;
                BaseNPC.TextName.enabled = false;
            }
        }

        public void Initialize()
        {
            Debug.Log("[Initialize]", this.transform.parent.gameObject);

            if (_isInitialized == false)
            {
                Debug.Log("_isInitialized == false");
                SubscribeEvent();

                // The name's canvas is the parent of TextName; CheckAndShowName changes its
                // sorting layer.
                _canvasNameUI = BaseNPC.TextName.transform.parent.GetComponent<Canvas>();
                AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(BaseNPC.TextName, GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_Character_Name);
               
                _isInitialized = true;
            }

            CheckAndShowName();
        }

        /// <summary>
        /// Clears both cache stages and the player flag. Called from OnEnable.
        /// </summary>
        public void Reset()
        {
            _isPlayerInTriggerBox = false;
            _isHasAutoGossipEventChecked = false;
            ResetAtEventConditionChanged();
        }

        /// <summary>
        /// Only the valid-entry cache is cleared. Whether the GossipAuto conversation exists is
        /// kept.
        /// </summary>
        private void ResetAtEventConditionChanged()
        {
            _isHasValidAutoGossipEventChecked = false;
        }

        private void CheckAndShowName()
        {
            if (_isPlayerInTriggerBox == true && GameManager.GameStatus == GameStatus.Normal)
            {
                // Moves the name onto the InGameUI layer while it is shown; the text stays enabled
                // after the layer goes back to Default.
                _canvasNameUI.sortingLayerName = "InGameUI";
                BaseNPC.TextName.enabled = true;
                
                // Invoke finds the method by its string name, so renaming
                // ChangeSoringLayerToDefault breaks this call without a compile error. Example:
                // entering at time t shows the name on InGameUI, and it returns to Default at t +
                // 4 seconds.
                Invoke("ChangeSoringLayerToDefault", 4f);
            }
            else
                BaseNPC.TextName.enabled = false;
        }

        private void ChangeSoringLayerToDefault()
        {
            _canvasNameUI.sortingLayerName = "Default";
        }

        private bool HasAutoGossipConversation()
        {
            Debug.Log("[HasAutoGossipConversation]", this.transform.parent.gameObject);

            if (_isHasAutoGossipEventChecked == false)
            {
                // Example: an NPC named Ann is looked up as "GossipAuto/Ann"; if the conversation
                // is absent, the stored name is null and false is cached.
                string eventName = "GossipAuto/" + BaseNPC.Name;
                Debug.Log("eventName : " + eventName);

                _hasAutoGossipEvent = DialogueManager.MasterDatabase.GetConversation(eventName) != null;

                if (_hasAutoGossipEvent)
                    _autoGossipEventName = eventName;
                else
                    _autoGossipEventName = null;

                _isHasAutoGossipEventChecked = true;
            }

            Debug.Log("HasAutoGossipEvent : " + _hasAutoGossipEvent);

            return _hasAutoGossipEvent;
        }

        private bool HasValidAutoGossipConversation()
        {
            Debug.Log("[HasValidAutoGossipConversation]", this.transform.parent.gameObject);

            if (HasAutoGossipConversation() == true)
            {
                if (_isHasValidAutoGossipEventChecked == false)
                {
                    // The valid-entry check runs once per reset; later enters reuse the cached
                    // answer.
                    _hasVaildAutoGossipEvent = DialogueManager.ConversationHasValidEntry(_autoGossipEventName);
                    _isHasValidAutoGossipEventChecked = true;
                }
            }
            else
                _hasVaildAutoGossipEvent = false;


            Debug.Log("HasValidAutoGossipEvent : " + _hasVaildAutoGossipEvent);

            return _hasVaildAutoGossipEvent;
        }

        private void StartAutoGossip()
        {
            Debug.LogFormat("[StartAutoGossip]", transform.parent.gameObject);

            _baseNPCView.Publish(new StartNPCGossipCommand
            {
                conversationTitle = _autoGossipEventName,
                speaker = _trParent,
                barkHistory = _autoGossipBarkHistory
            });
        }

        private void SubscribeEvent()
        {
            _baseNPCView.OnEvent<ResetAllDataEvent>()
                .Where(a => _baseNPCView.isObjectInUse && a.State == ResetAllDataEventState.Ready)
                .Subscribe(_ =>
                {
                    ResetAtEventConditionChanged();
                })
                .DisposeWith(_baseNPCView);

            // Only the end of a Quest conversation clears the cache here; Direction endings do
            // not.
            _baseNPCView.OnEvent<ConversationEvent>()
                .Where(a => a.State == ConversationEventState.End && _baseNPCView.isObjectInUse &&
                            a.EventType == EventType.Quest)
                .Subscribe(_ =>
                {
                    ResetAtEventConditionChanged();
                })
                .DisposeWith(_baseNPCView);

            // Event and Minigame states hide the name; the Normal handler below shows it again
            // only if the player is still inside.
            _baseNPCView.OnEvent<GameStatusChangedEvent>()
                .Where(a => _baseNPCView.isObjectInUse && (a.Status == GameStatus.Event || a.Status == GameStatus.Minigame))
                .Subscribe(_ =>
                {
                    BaseNPC.TextName.enabled = false;
                })
                .DisposeWith(_baseNPCView);

            _baseNPCView.OnEvent<GameStatusChangedEvent>()
                .Where(a => _baseNPCView.isObjectInUse && a.Status == GameStatus.Normal)
                .Subscribe(_ =>
                {
                    CheckAndShowName();
                })
                .DisposeWith(_baseNPCView);

            // Only in debug builds can debug tools change condition data and force a new validity
            // check.
            if (Debug.isDebugBuild == true)
            {
                _baseNPCView.OnEvent<EventConditionDataChangedFromDebugEvent>()
                    .Where(_ => _baseNPCView.isObjectInUse)
                    .Subscribe(_ =>
                    {
                        ResetAtEventConditionChanged();
                    })
                    .DisposeWith(_baseNPCView);
            }
        }
    }
} /*Welravia*/
