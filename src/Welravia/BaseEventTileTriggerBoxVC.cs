/*
 * Starts an event conversation when a collider tagged "PlayerTriggerBox" enters this trigger box
 * on an event tile. Awake finds the parent BaseEventTileView. Initialize subscribes once to reset
 * events. HasEvent caches the conversation titles found for the tile, and HasValidEvent publishes
 * a FindValidConversationCommand carrying them, then reads ConversationInfo as the answer. This
 * class only ever sets ConversationInfo to null, so a non-null value must come from elsewhere
 * through the public setter. Reset and the subscribed events clear the cached answer so the next
 * entry asks again.
 */
using System;
using UnityEngine.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;

using System.Collections.Generic;
using System.Linq;

using Welravia.MenuControl.Settings;
using static MMTools;

using UniRx;
using uFrame.Kernel;

using PixelCrushers.DialogueSystem;


namespace Welravia
{
    public class BaseEventTileTriggerBoxVC : BaseEventTileTriggerBoxVCBase, IConversationTrigger
    {
        /// <summary>
        /// Set and cleared only by colliders tagged "PlayerTriggerBox".
        /// </summary>
        private bool _isPlayerInTriggerBox = false;
        /// <summary>
        /// Reset does not clear this, so subscriptions survive resets and are never added twice.
        /// </summary>
        private bool _isInitialized = false;

        /// <summary>
        /// Comma-separated conversation titles, or empty when the tile has none; rebuilt only after
        /// _isHasEventChecked is cleared.
        /// </summary>
        private string _availableConversationList;
        private bool _isHasEventChecked = false;

        /// <summary>
        /// True once the FindValidConversationCommand has been published for the current
        /// conditions.
        /// </summary>
        private bool _isHasValidEventChecked = false;

        private BaseEventTileView _baseEventTileView = null;

        public ConversationInfo ConversationInfo { get; set; }
        
        public override void Awake()
        {
            base.Awake();

            View = transform.GetComponentInParent<BaseEventTileView>();
            if (View == null)
            {
                Debug.LogError(string.Format("Could not find {0} in parent", "BaseEventTileView"));
            }

            // The as cast yields null when View is not a BaseEventTileView.
            _baseEventTileView = View as BaseEventTileView;
        }
        
        public void Initialize()
        {
            Debug.Log("[Initialize]", transform.parent.gameObject);
            
            // Repeated calls do nothing, which avoids stacking duplicate subscriptions.
            if (!_isInitialized)
            {
                Debug.Log("_isInitialized == false", transform.parent.gameObject);
                SubscribeEvent();
                _isInitialized = true;
            }
            
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            Debug.Log("[OnTriggerEnter2D]", transform.parent.gameObject);
            if (col.CompareTag("PlayerTriggerBox"))
            {
                // The flag is recorded even before Initialize, but a conversation only starts on a
                // later entry after initialization.
                _isPlayerInTriggerBox = true;
            }

            if (!_isInitialized)
            {
                return;
            }

            // Any collider entering re-runs this check while the player flag is still true, not
            // only the player's collider.
            if (_isPlayerInTriggerBox == true
                && GameManager.GameStatus == GameStatus.Normal
                && HasValidEvent())
            {
                StartConversation(ConversationInfo);
            }
        }

        private void OnTriggerExit2D(Collider2D col)
        {
            Debug.Log("[OnTriggerExit2D]", transform.parent.gameObject);
            if (col.CompareTag("PlayerTriggerBox"))
            {
                _isPlayerInTriggerBox = false;
            }
        }


        private void SubscribeEvent()
        {
            // Subscriptions are made only if the tile has at least one conversation; this also
            // fills the title cache.
            if (HasEvent())
            {
                // DisposeWith ties each subscription's lifetime to the view.
                _baseEventTileView.OnEvent<ResetAllDataEvent>()
                    .Where(a => _baseEventTileView.isObjectInUse == true
                                && a.State == ResetAllDataEventState.Ready)
                    .Subscribe(_ =>
                    {
                        ResetAtEventConditionChanged();
                    })
                    .DisposeWith(_baseEventTileView);
                
                // A finished Quest, Tutorial or Direction conversation may change which
                // conversation is valid, so the cached answer is dropped.
                _baseEventTileView.OnEvent<ConversationEvent>()
                    .Where(a =>
                        a.State == ConversationEventState.End
                        && _baseEventTileView.isObjectInUse == true
                        && (a.EventType == EventType.Quest
                            || a.EventType == EventType.Tutorial
                            || a.EventType == EventType.Direction)
                    ).Subscribe(_ =>
                    {
                        ResetAtEventConditionChanged();
                    })
                    .DisposeWith(_baseEventTileView);

                // This subscription exists only in debug builds.
                if (Debug.isDebugBuild)
                {
                    _baseEventTileView.OnEvent<EventConditionDataChangedFromDebugEvent>()
                        .Where(_ => _baseEventTileView.isObjectInUse == true)
                        .Subscribe(_ => { ResetAtEventConditionChanged(); })
                        .DisposeWith(_baseEventTileView);
                }
                
            }
        }

        public void Reset()
        {
            Debug.Log("[Reset]", transform.parent.gameObject);
            
            _isPlayerInTriggerBox = false;
            // Clearing this makes HasEvent rebuild the title list from the master database.
            _isHasEventChecked = false;
            
            ResetAtEventConditionChanged();
        }
        
        private void ResetAtEventConditionChanged()
        {
            _isHasValidEventChecked = false;
            ConversationInfo = null;
        }

        private bool HasEvent()
        {
            Debug.Log("[HasEvent]",transform.parent.gameObject);

            if (!_isHasEventChecked)
            {
                _availableConversationList = GetAvailableConversationList();
                Debug.Log("availableEventList : " + _availableConversationList);
                _isHasEventChecked = true;
            }
            
            Debug.Log(_isHasEventChecked.ToString());
            // An empty list means no conversation exists for this tile, so the result is false.
            return !string.IsNullOrEmpty(_availableConversationList);
        }

        private bool HasValidEvent()
        {
            Debug.Log("[HasValidEvent]",transform.parent.gameObject);
            Debug.Log("isHasValidEventChecked : " + _isHasValidEventChecked);
            
            if (HasEvent())
            {
                if (!_isHasValidEventChecked)
                {
                    // Sender = this lets the handler know which IConversationTrigger asked.
                    _baseEventTileView.Publish(new FindValidConversationCommand
                    {
                        AvailableConversationList = _availableConversationList,
                        Sender = this
                    });

                    // Marked as checked even when nothing valid is found, so later entries do not
                    // publish again until a reset.
                    _isHasValidEventChecked = true;
                }
            }
            else 
            {
                Debug.Log("No HasEvent");
                ConversationInfo = null;
            }

            Debug.LogFormat(transform.parent.gameObject, "ValidEventName : {0}",
                ConversationInfo == null ? null : ConversationInfo.ConversationName);
            return ConversationInfo != null;
        }
        
        /// <summary>
        /// Titles are checked in the order Quest, Tutorial, Direction. For example, a tile named
        /// "Gate" with Quest and Direction conversations gives "Quest/Gate,Direction/Gate".
        /// </summary>
        private string GetAvailableConversationList()
        {
            var list = new List<string>();
            
            if (DialogueManager.MasterDatabase.GetConversation("Quest/" + BaseEventTile.Name) != null)
            {
                list.Add("Quest/" + BaseEventTile.Name);
            }
            
            if (DialogueManager.MasterDatabase.GetConversation("Tutorial/" + BaseEventTile.Name) != null)
            {
                list.Add("Tutorial/" + BaseEventTile.Name);
            }
            
            if (DialogueManager.MasterDatabase.GetConversation("Direction/" + BaseEventTile.Name) != null)
            {
                list.Add("Direction/" + BaseEventTile.Name);
            }

            return String.Join(",", list.ToArray());
        }

        private void StartConversation(ConversationInfo conversationInfo)
        {
            Debug.Log("[StartConversation]",transform.parent.gameObject);
            
            Debug.Log("conversationTitle : " + conversationInfo.ConversationName, transform.parent.gameObject);
            
            // A conversation that is not an event starts nothing.
            if (conversationInfo.IsEvent())
            {
                _baseEventTileView.Publish(new StartEventCommand
                {
                    EventInfo = conversationInfo as EventInfo
                });
                return;
            }
        }
    }
}
