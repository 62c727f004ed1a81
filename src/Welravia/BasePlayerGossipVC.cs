/*
 * Decides whether the player character shows its own gossip icon, which starts a touch-gossip bark
 * from the conversation named after the current player character. It caches two things: whether
 * that conversation exists, and the valid ConversationInfo found through
 * FindValidConversationCommand. Character, game data, status, level-start and bark events clear
 * these caches. Gossip entries already barked are remembered by their start dialogue entry ID and
 * are suppressed until game data is reset. Initialize must follow Awake to subscribe events and
 * set the first conversation title.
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
    public class BasePlayerGossipVC : BasePlayerGossipVCBase, IConversationTrigger
    {
        private bool _isInitialized;
        private bool _isGossiping;
        private bool _hasPlayerGossip;
        private bool _didCheckedEventExists;
        private bool _didCheckedValidGossipExists;
        private string _validPlayerGossipName;       
        private TriggerIconNewVC _triggerIconVC;
        private BasePlayerView _basePlayerView;
        private BarkHistory _playerGossipBarkHistory = new BarkHistory(BarkOrder.RoundRobin);
        /// <summary>
        /// Start dialogue entry IDs of gossips already barked; only OnResetGameData empties it.
        /// </summary>
        private List<int> _usedGossipIDList = new List<int>();
        private string _gossipAutoConversationTitle;

        public ConversationInfo ConversationInfo { get; set; }

        public override void Awake()
        {
            base.Awake();          
            // The view is taken from this same object, while the icon comes from the child named
            // "TriggerIcon".
            View = transform.GetComponent<BasePlayerView>();
            _basePlayerView = View as BasePlayerView;
            _triggerIconVC = transform.Find("TriggerIcon").GetComponent<TriggerIconNewVC>();
        }

        public void Initialize()
        {
            if (!_isInitialized)
            {
                SubscribeEvent();

                // Set once here from the player's database name; PlayerCharacterChangedEvent
                // replaces it later.
                _gossipAutoConversationTitle = "GossipTouch/" + BasePlayer.NameInDB;

                _isInitialized = true;
            }
        }

        private void StartPlayerGossip()
        {
            Debug.Log("[StartPlayerGossip]");

            // The bark uses the title cached by HasPlayerGossip and a round-robin history kept for
            // the player's whole lifetime.
            _basePlayerView.Publish(new StartPlayerGossipCommand
            {
                conversationTitle = _validPlayerGossipName,
                speaker = transform,
                barkHistory = _playerGossipBarkHistory,
            });
        }
        
        public void CheckAndSetTriggerIconActive()
        {
            // The closest-target argument is always false for the player's own icon.
            _triggerIconVC.SetTriggerIconActive(CanShowTriggerIcon(), false);
        }

        private bool CanShowTriggerIcon()
        {
            Debug.Log("CanShowTriggerIcon", gameObject);
            // HasValidPlayerGossip is evaluated last, so no lookup is published during Event
            // status or while a bark is running.
            return MMTools.GameManager.GameStatus == GameStatus.Normal && !_isGossiping && HasValidPlayerGossip();
        }

        private bool HasPlayerGossip()
        {
            Debug.Log("HasAutoGossipEvent", gameObject);
            if (!_didCheckedEventExists)
            {
                // Check player's gossip event in dialogue database
                Debug.Log("check event exists");
                
                // The existence result is cached until the character changes or game data resets.
                _hasPlayerGossip = DialogueManager.MasterDatabase.GetConversation(_gossipAutoConversationTitle) != null;

                if(_hasPlayerGossip)
                {
                    _validPlayerGossipName = _gossipAutoConversationTitle;
                }
                else
                {
                    _validPlayerGossipName = null;
                }
                _didCheckedEventExists = true;
            }
            Debug.Log("_validPlayerGossipEventName : " + _validPlayerGossipName);
            return _hasPlayerGossip;
        }

        private bool HasValidPlayerGossip()
        {
            Debug.Log("HasValidPlayerGossip", gameObject);
            if (HasPlayerGossip())
            {
                if (!_didCheckedValidGossipExists)
                {
                    Debug.Log("check valid event exists");

                    // The candidate list here is a single title, not a comma-joined list.
                    _basePlayerView.Publish(new FindValidConversationCommand
                    {
                        AvailableConversationList = _validPlayerGossipName,
                        Sender = this
                    });

                    if (ConversationInfo != null)
                    {
                        Debug.Log("StartDialogueEntryID : " + (ConversationInfo as GossipInfo).StartDialogueEntryID);

                        // Example: if entry 12 was barked earlier and the lookup returns entry 12
                        // again, the result is discarded and the icon stays hidden.
                        if (_usedGossipIDList.Contains((ConversationInfo as GossipInfo).StartDialogueEntryID))
                        {
                            ConversationInfo = null;
                        }
                        else
                        {
                            _triggerIconVC.SetupTriggerIcon(ConversationInfo, () => StartPlayerGossip());
                        }

                    }

                    // The flag is set even when the result was suppressed, so nothing is rechecked
                    // until a later event clears it.
                    _didCheckedValidGossipExists = true;
                }
                
            }
            else
            {
                ConversationInfo = null;
            }

            Debug.Log("_hasValidAutoGossipEvent :" + (ConversationInfo != null));
            return ConversationInfo != null;
        }

        private void SubscribeEvent()
        {
            // Set gossip conditions info
            _basePlayerView.OnEvent<PlayerCharacterChangedEvent>()              // Player's character changed(team-up)
            .Subscribe(a =>
            {
                // Switching characters points the lookup at the new name and forces both checks to
                // run again.
                _gossipAutoConversationTitle = "GossipTouch/" + a.nextPlayerName;
                _didCheckedEventExists = false;
                _didCheckedValidGossipExists = false;
            })
            .DisposeWith(_basePlayerView);

            _basePlayerView.OnEvent<ResetGameDataCommand>()                       // Game data reset
            .Subscribe(_ =>
            {
                OnResetGameData();
            })
            .DisposeWith(_basePlayerView);

            _basePlayerView.OnEvent<GameStatusChangedEvent>()        // Game status changed
            .Where(a => _basePlayerView.isObjectInUse && a.Status == GameStatus.Event)
            .Subscribe(_ =>
            {
                // Entering Event makes CanShowTriggerIcon false, so the icon is hidden.
                CheckAndSetTriggerIconActive();
            })
            .DisposeWith(_basePlayerView);

            _basePlayerView.OnEvent<GameStatusChangedEvent>()   // Check gossip condition when gameStatus going to normal status
            .Where(a => _basePlayerView.isObjectInUse && a.Status == GameStatus.Normal)
            .Subscribe(_ =>
            {
                _didCheckedValidGossipExists = false;
                // Invoke finds the method by its name string, so renaming
                // CheckAndSetTriggerIconActive silently stops this delayed three-second recheck.
                Invoke("CheckAndSetTriggerIconActive", 3f);
            })
            .DisposeWith(_basePlayerView);

            _basePlayerView.OnEvent<LevelStartReadyEvent>()   // Check gossip condition when first level started
            .Where(a => a.State == LevelStartReadyEventState.End && MMTools.GameManager.GameStatus != GameStatus.Event)
            .Subscribe(_ =>
            {
                // Applies only when the level finishes starting outside Event status; the icon is
                // then rechecked after the same delay.
                _didCheckedValidGossipExists = false;
                Invoke("CheckAndSetTriggerIconActive", 3f);
            })
            .DisposeWith(_basePlayerView);

            // Subscribe DebugEvent event
            if (Debug.isDebugBuild)
            {
                _basePlayerView.OnEvent<EventConditionDataChangedFromDebugEvent>()
                    .Where(_ => _basePlayerView.isObjectInUse)
                    .Subscribe(_ => {
                        // Only the cache is cleared; the icon updates on the next call to
                        // CheckAndSetTriggerIconActive.
                        _didCheckedValidGossipExists = false;
                    })
                    .DisposeWith(_basePlayerView);
            }
        }

        private void OnResetGameData()
        {
            // Clears every cache and the used-ID history, so gossips already barked can be offered
            // again.
            ConversationInfo = null;
            _usedGossipIDList.Clear();
            _didCheckedEventExists = false;
            _didCheckedValidGossipExists = false;
        }

        #region For interface IConversationTrigger implemented
        private void OnBarkStart(Transform actor)
        {
            Debug.Log("OnBarkStart", gameObject);
            _isGossiping = true;            

            // Requires ConversationInfo to be a non-null GossipInfo here, since its
            // StartDialogueEntryID is read directly.
            _usedGossipIDList.Add((ConversationInfo as GossipInfo).StartDialogueEntryID);

            _triggerIconVC.SetTriggerIconActive(false, false);
        }

        private void OnBarkEnd(Transform actor)
        {
            Debug.Log("OnBarkEnd", gameObject);
            _isGossiping = false;
            // Clearing the flag forces a new lookup, which now rejects the ID just added in
            // OnBarkStart.
            _didCheckedValidGossipExists = false;
            CheckAndSetTriggerIconActive();
        }
        #endregion
    }
}
