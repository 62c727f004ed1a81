/*
 * Drives conversations for the event system through the Dialogue System. It picks the first usable
 * conversation from a comma-separated candidate list, starts events (optionally behind a quest
 * popup), starts action conversations and barks, and unlocks journal items when a quest or
 * direction conversation ends. While the component is enabled, two condition checks are registered
 * as Lua functions; they read the quest and direction managers' current event info and quest
 * states from the quest log. Starting an event runs ExecuteSetupConversationData, which fills
 * CurConversationInfo, then publishes a game-status change, then starts the conversation at the
 * chosen entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TMPro;
using Welravia;
using PixelCrushers.DialogueSystem;
using Cysharp.Threading.Tasks;

using System;
using UniRx;
using System.Linq;
using uFrame.IOC;
using uFrame.Kernel;
using Random = UnityEngine.Random;
namespace Welravia {
    public class ConversationManagerService : ConversationManagerServiceBase {
        [Inject("GameManager")]
        public GameManagerViewModel gameManager;

        [Inject("ConversationManager")]
        public ConversationManagerViewModel conversationManager;

        public ConversationManagerService() {
        }

        /// <summary>
        /// Registration is paired with UnregisterFunction in OnDisable, so the names resolve to
        /// this instance only while it is enabled. Both methods must stay public for GetMethod to
        /// find them by name.
        /// </summary>
        void OnEnable() {
            Lua.RegisterFunction("CheckEventCondition", this, typeof(ConversationManagerService).GetMethod("CheckEventCondition"));
            Lua.RegisterFunction("CheckQuestEventCondition", this, typeof(ConversationManagerService).GetMethod("CheckQuestEventCondition"));
        }

        void OnDisable() {
            Lua.UnregisterFunction("CheckEventCondition");
            Lua.UnregisterFunction("CheckQuestEventCondition");
        }

        public override void Setup() {
            base.Setup();

            // Every subscription is disposed with this service.
            OnEvent<StartEventCommand>().Subscribe(this.StartEventCommandHandler).DisposeWith(this);

            // NPC and player gossip commands take the same path and differ only in command type.
            OnEvent<StartNPCGossipCommand>().Subscribe(a => StartGossip(a.conversationTitle, a.speaker, a.barkHistory)).DisposeWith(this);
            OnEvent<StartPlayerGossipCommand>().Subscribe(a => StartGossip(a.conversationTitle, a.speaker, a.barkHistory)).DisposeWith(this);

            // Only the End state of Quest and Direction conversations unlocks journal items; other
            // types and states are ignored here.
            OnEvent<ConversationEvent>()
                .Where(a => a.State == ConversationEventState.End && (a.ConversationType == ConversationType.Quest || a.ConversationType == ConversationType.Direction))
                .Subscribe(a => UnlockJournalItems(a.ConversationType)).DisposeWith(this);

            OnEvent<StartActionConversationCommand>().Subscribe(a => StartActionConversation(a.ConversationInfo)).DisposeWith(this);
        }

        protected override void Start()
        {
            base.Start();
            // Lets exceptions from Lua code propagate instead of being swallowed by the Dialogue
            // System.
            DialogueManager.AllowLuaExceptions = true;
        }

        public override void FindValidConversationCommandHandler(FindValidConversationCommand data)
        {
            base.FindValidConversationCommandHandler(data);
            UnityEngine.Debug.Log("---- FindValidConversationCommandHandler ----");
            UnityEngine.Debug.Log($"availableEventList : {data.AvailableConversationList}");
            // Candidates are tried in list order and the loop stops at the first match, so earlier
            // names take priority. When none qualifies, ConversationInfo stays null, as set just
            // below.
            string[] availableConversationList = data.AvailableConversationList.Split(',');

            data.Sender.ConversationInfo = null;
            for (int i = 0; i < availableConversationList.Length; i++)
            {
                ConversationInfo eventInfo = new ConversationInfo(availableConversationList[i]);
                UnityEngine.Debug.LogFormat("Event : {0}, Type : {1}", availableConversationList[i], eventInfo.Type);
                // Only these seven types are candidates; any other parsed type is skipped without
                // building a model.
                if (eventInfo.Type == ConversationType.Action || 
                    eventInfo.Type == ConversationType.Minigame || 
                    eventInfo.Type == ConversationType.Quest ||
                    eventInfo.Type == ConversationType.Direction ||
                    eventInfo.Type == ConversationType.LevelChange ||
                    eventInfo.Type == ConversationType.GossipTouch || 
                    eventInfo.Type == ConversationType.GossipTouchPlayer)
                {
                    // A conversation whose model reports no valid entry is passed over, and the
                    // next name is tried.
                    ConversationModel conversationModel = new ConversationModel(DialogueManager.MasterDatabase, availableConversationList[i], null, null, true);
                    if (conversationModel.HasValidEntry == false)
                    {
                        continue;
                    }
                    UnityEngine.Debug.LogFormat("{0} : {1}", i, availableConversationList[i]);
                    UnityEngine.Debug.Log($"pcResponses.length : {conversationModel.FirstState.pcResponses.Length}");
                    UnityEngine.Debug.Log($"npcResponses.length : {conversationModel.FirstState.npcResponses.Length}");

                    DialogueEntry dialogueEntry = null;
                    

                    // The start entry is the destination of the first player response, or of the
                    // first NPC response when there are no player responses.
                    if (conversationModel.FirstState.pcResponses.Length > 0)
                    {
                        dialogueEntry = conversationModel.FirstState.pcResponses[0].destinationEntry;
                    }
                    else if (conversationModel.FirstState.npcResponses.Length > 0)
                    {
                        dialogueEntry = conversationModel.FirstState.npcResponses[0].destinationEntry;
                    }

                    eventInfo.StartDialogueEntryID = dialogueEntry.id;
                    // Action, GossipTouch and GossipTouchPlayer leave EventDetailInfo unset; the
                    // other four types build it from the start entry's Title.
                    if (eventInfo.Type == ConversationType.Quest || eventInfo.Type == ConversationType.Direction || eventInfo.Type == ConversationType.LevelChange || eventInfo.Type == ConversationType.Minigame)
                    {
                        eventInfo.EventDetailInfo = new EventDetailInfo(dialogueEntry.Title);
                    }
                    UnityEngine.Debug.Log($"eventInfo.StartDialogueEntryID : {eventInfo.StartDialogueEntryID}");
                    data.Sender.ConversationInfo = eventInfo;
                    break;
                }
            }
        }

        


        /// <summary>
        /// Routes a start request. A Quest whose EventDetailInfo.EntryNum is 1 shows the quest
        /// popup unless NoPopup is set, and starts only when the popup's OK callback fires. Every
        /// other case, Direction included, starts at once.
        /// </summary>
        private void StartEventCommandHandler(StartEventCommand command)
        {
            ConversationInfo eventInfo = command.ConversationInfo;
            // A null ConversationInfo is logged as an error and the request is dropped.
            if (eventInfo == null)
            {
                UnityEngine.Debug.LogError("eventInfoContainer is null");
                return; 
            }
            UnityEngine.Debug.Log($"eventInfo.StartDialogueEntryID : {eventInfo.StartDialogueEntryID}");

            if(eventInfo.Type == ConversationType.Quest)
            {
                // For example, EntryNum 1 with NoPopup false waits on the popup, while EntryNum 2,
                // or EntryNum 1 with NoPopup true, goes straight to StartEvent.
                if(eventInfo.EventDetailInfo.EntryNum == 1 && command.NoPopup == false)
                {
                    ShowQuestPopup(eventInfo);
                }
                else
                {
                    StartEvent(eventInfo);
                }
            }
            else if(eventInfo.Type == ConversationType.Direction)
            {
                StartEvent(eventInfo);
            }
            else
            {
                StartEvent(eventInfo);
            }
        }

        private void ShowQuestPopup(ConversationInfo conversationInfo)
        {
            ShowQuestPopupUICommand showQuestPopupUICommand = new ShowQuestPopupUICommand();
            showQuestPopupUICommand.QuestInfo = conversationInfo.EventDetailInfo;
            // The callback captures conversationInfo, so that same info starts when OK is pressed;
            // if the popup is never confirmed, nothing starts.
            showQuestPopupUICommand.OkCallback = () => { StartEvent(conversationInfo); };
            this.Publish(showQuestPopupUICommand);
        }

        /// <summary>
        /// Lua condition that returns true only when the named entry may start now. The text before
        /// the first underscore is parsed as the EventType, and EventSerial supplies eventNum and
        /// entryNum. If the quest or direction manager is on an event, four checks must pass: the
        /// event number matches the current event, the event is Active in the quest log, the entry
        /// is Unassigned, and CheckPrecedingEvent passes. Otherwise only entry 1 can pass, and only
        /// while the whole event is still Unassigned.
        /// </summary>
        public bool CheckEventCondition(string eventFullName)
        {
            UnityEngine.Debug.Log($"eventName : {eventFullName}");
            EventType eventType = MMTools.ConvertStringToEnum<EventType>(eventFullName.Split('_')[0]);
            EventSerial eventSerial = new EventSerial(eventFullName);

            // Types other than Quest and Direction leave isOnEvent false and fall to the entry-1
            // branch.
            bool isOnEvent = false;
            if (eventType == EventType.Quest)
            {
                isOnEvent = conversationManager.QuestManager.IsOnQuest;
            }
            else if(eventType == EventType.Direction)
            {
                isOnEvent = conversationManager.DirectionManager.IsOnDirection;
            }

            if (isOnEvent == true)
            {
                UnityEngine.Debug.Log($"on event");


                EventDetailInfo eventDetailInfo = null;
                // Reached only for Quest or Direction, since any other type left isOnEvent false.
                if(eventType == EventType.Quest)
                {
                    eventDetailInfo = conversationManager.QuestManager.CurQuestInfo;
                }
                else
                {
                    eventDetailInfo = conversationManager.DirectionManager.CurDirectionInfo;
                }

                if (eventDetailInfo.EventNum == eventSerial.eventNum)
                {
                    QuestState eventState = QuestLog.GetQuestState(eventDetailInfo.MainName);
                    QuestState eventEntryState = QuestLog.GetQuestEntryState(eventDetailInfo.MainName, eventSerial.entryNum);
                    UnityEngine.Debug.LogFormat("eventState : {0}, eventEntryState : {1}", eventState, eventEntryState);

                    if (eventState == QuestState.Active && eventEntryState == QuestState.Unassigned && CheckPrecedingEvent(eventType, eventSerial))
                    {
                        UnityEngine.Debug.Log($"condition is true");
                        return true;
                    }
                }
            }
            else
            {
                if(eventSerial.entryNum == 1)
                {
                    UnityEngine.Debug.Log($"this is trigger stone");
                    // Rebuilds the quest name from type and number; for example, EventType Quest
                    // with eventNum 3 gives "Quest_3".
                    string questName = eventType.ToString() + "_" + eventSerial.eventNum;
                    QuestState eventState = QuestLog.GetQuestState(questName);
                    UnityEngine.Debug.LogFormat("eventState : {0}", eventState);
                    if (eventState == QuestState.Unassigned)
                    {
                        UnityEngine.Debug.Log($"condition is true");
                        return true;
                    }
                }
            }
            UnityEngine.Debug.Log($"condition is false");
            return false;
        }

		/// <summary>
		/// Checks entry ordering for the current quest or direction. Linear progress requires every
		/// earlier entry to be Success, while Optional allows any entry. For example, entryNum 3
		/// under Linear checks entries 1 and 2 and fails on the first that is not Success; entryNum
		/// 1 checks nothing and passes. Any other progress type logs an error and fails.
		/// </summary>
		private bool CheckPrecedingEvent(EventType eventType, EventSerial questSerial)
		{
            UnityEngine.Debug.Log($"[CheckPrecedingEvent]");
            EventDetailInfo eventDetailInfo = null;
            if (eventType == EventType.Quest)
            {
                eventDetailInfo = conversationManager.QuestManager.CurQuestInfo;
            }
            else if (eventType == EventType.Direction)
            {
                eventDetailInfo = conversationManager.DirectionManager.CurDirectionInfo;
            }
            else
            {
                UnityEngine.Debug.LogError($"Should not occur!!. please this eventtype cann't be checked : {eventType}");
            }

            UnityEngine.Debug.LogFormat($"Quest : {questSerial.eventNum}, Stone : {questSerial.entryNum}, Type : {eventDetailInfo.EventProgressType}");
			if (eventDetailInfo.EventProgressType == EventProgressType.Linear)
			{
                for(int i=1; i<questSerial.entryNum; i++)
                {
                    if(eventDetailInfo.GetEventEntryState(i) != QuestState.Success)
                    {
                        UnityEngine.Debug.LogFormat($"Entry_{i}_State : {eventDetailInfo.GetEventEntryState(i).ToString()}");
                        return false;
                    }
                }
			}
			else if (eventDetailInfo.EventProgressType == EventProgressType.Optional)
			{
                return true;

            }
            else
			{
                UnityEngine.Debug.LogError($"Should not occur!!. please check if quest type is null");
                return false;
			}
            UnityEngine.Debug.Log($"CheckPrecedingEvent - true");
            return true;
        }


        /// <summary>
        /// Action conversations set up the conversation data and start directly, without the
        /// game-status change or quest popup that StartEvent involves.
        /// </summary>
        private void StartActionConversation(ConversationInfo conversationInfo)
        {
            conversationManager.ExecuteSetupConversationData(conversationInfo);
            StartConverstaion(conversationInfo);
        }

        private void StartGossip(string eventName, Transform speaker, BarkHistory barkHistory)
        {
            
            UnityEngine.Debug.Log($"[StartGossip] {eventName}");
            // Barks run only in GameStatus.Normal; requests in any other status are dropped, not
            // queued.
            if (gameManager.GameStatus == GameStatus.Normal)
            {
                DialogueManager.Bark(eventName, speaker, barkHistory);
            }
        }

		/// <summary>
		/// ExecuteSetupConversationData must run first, because the status command reads
		/// CurConversationInfo.EventDetailInfo, which that setup stores. The status change is then
		/// published before the conversation starts.
		/// </summary>
		private void StartEvent(ConversationInfo conversationInfo)
        {
            UnityEngine.Debug.Log($"[StartEvent] {conversationInfo.Name}");
            UnityEngine.Debug.Log($"[StartDialogueEntryID] {conversationInfo.StartDialogueEntryID}");

            conversationManager.ExecuteSetupConversationData(conversationInfo);

            GameStatusChangeCommand gameStatusCommand = new GameStatusChangeCommand();
            gameStatusCommand.NextStatus = GameStatus.Event;
            gameStatusCommand.NextEventType = conversationManager.CurConversationInfo.EventDetailInfo.EventType;

            this.Publish(gameStatusCommand);
            UnityEngine.Debug.Log($"[StartDialogueEntryID] {conversationInfo.StartDialogueEntryID}");
            StartConverstaion(conversationInfo);
        }

        /// <summary>
        /// Resolves the conversation by name in the master database, then looks up its actor and
        /// conversant names by ID. It finds scene objects for those names through MMTools and
        /// starts at StartDialogueEntryID. An object that is not found is passed as a null
        /// transform.
        /// </summary>
        private void StartConverstaion(ConversationInfo conversationInfo)
        {
            UnityEngine.Debug.Log($"[StartConversation] {conversationInfo.Name}");
            UnityEngine.Debug.Log($"conversationInfo.StartDialogueEntryID : {conversationInfo.StartDialogueEntryID}");

            DialogueDatabase database = DialogueManager.Instance.MasterDatabase;
            Conversation conversation = database.GetConversation(conversationInfo.Name);

            string actorName = database.GetActor(conversation.ActorID).Name;
            string conversationName = database.GetActor(conversation.ConversantID).Name;

            GameObject actorObject = MMTools.GetObject(MMTools.GetObjectType(actorName), actorName);
            GameObject conversantObject = MMTools.GetObject(MMTools.GetObjectType(conversationName), conversationName);
            UnityEngine.Debug.LogFormat("title : {0}, actorName : {1}, conversantName : {2}", conversation?.Title, actorObject != null ? actorObject.transform.name : null, conversantObject != null ? conversantObject.transform.name : null);
            UnityEngine.Debug.Log($"conversationInfo.StartDialogueEntryID : {conversationInfo.StartDialogueEntryID}");
            DialogueManager.StartConversation(conversation.Title, actorObject != null ? actorObject.transform : null, conversantObject != null ? conversantObject.transform : null, conversationInfo.StartDialogueEntryID);
        }

        /// <summary>
        /// Reads the Lua quest field Entry_&lt;n&gt;_Journal for the finished event; for example,
        /// EntryNum 2 reads "Entry_2_Journal". Quest takes the info from CurConversationInfo, and
        /// Direction takes it from the direction manager's current info.
        /// </summary>
        private void UnlockJournalItems(ConversationType conversationType)
        {
            UnityEngine.Debug.Log($"[UnlockJournalItems] {conversationType.ToString()}");
            string entryJournalGDEKeys = null;

            if (conversationType == ConversationType.Quest)
            {

                // Relies on CurConversationInfo still being set; the controller clears it only on
                // PostEnd.
                EventDetailInfo eventDetailInfo = conversationManager.CurConversationInfo.EventDetailInfo;
                var lua = DialogueLua.GetQuestField(eventDetailInfo.MainName, $"Entry_{eventDetailInfo.EntryNum}_Journal");
                entryJournalGDEKeys = lua.AsString;
                UnityEngine.Debug.LogFormat($"hi {eventDetailInfo.MainName},{eventDetailInfo.EntryNum}");
            }
            else if (conversationType == ConversationType.Direction)
            {
                EventDetailInfo eventDetailInfo = conversationManager.DirectionManager.CurDirectionInfo;
                entryJournalGDEKeys = DialogueLua.GetQuestField(eventDetailInfo.MainName, $"Entry_{eventDetailInfo.EntryNum}_Journal").AsString;
            }

            // A null, empty or nil value means there are no journal items to unlock.
            if (MMTools.IsNullOrEmptyOrNil(entryJournalGDEKeys))
            {
                UnityEngine.Debug.Log("Journal Unlock Event do not exist");
                return;
            }

            UnityEngine.Debug.Log($"entryJournalGDEKeys : {entryJournalGDEKeys}");

            // The value is a comma-separated key list. Each key is dispatched by the first
            // substring it matches, and keys matching none are ignored. Quest and character
            // unlocks show a message; the London unlock sets no message flag.
            string[] entryJournalGDEKeyList = entryJournalGDEKeys.Split(',');
            for (int i = 0; i < entryJournalGDEKeyList.Length; i++)
            {
                UnityEngine.Debug.Log($"key : {entryJournalGDEKeyList[i]}");
                if (entryJournalGDEKeyList[i].Contains("QuestJournalItemInfo"))
                {
                    UnlockQuestJournalItemInfoCommand unlockItemCommand = new UnlockQuestJournalItemInfoCommand();
                    unlockItemCommand.ItemInfoGDEKey = entryJournalGDEKeyList[i];
                    unlockItemCommand.ShouldShowMessage = true;
                    this.Publish(unlockItemCommand);
                }
                else if (entryJournalGDEKeyList[i].Contains("LondonJournalItem"))
                {
                    UnlockLondonJournalItemCommand unlockItemCommand = new UnlockLondonJournalItemCommand();
                    unlockItemCommand.ItemGDEKey = entryJournalGDEKeyList[i];
                    this.Publish(unlockItemCommand);
                }
                else if (entryJournalGDEKeyList[i].Contains("CharacterJournalItem"))
                {
                    UnlockCharacterJournalItemInfoCommand unlockItemCommand = new UnlockCharacterJournalItemInfoCommand();
                    unlockItemCommand.ItemGDEKey = entryJournalGDEKeyList[i];
                    unlockItemCommand.ShouldShowMessage = true;
                    this.Publish(unlockItemCommand);
                }
            }
        }

        

    }

    /// <summary>
    /// Empty class with no members.
    /// </summary>
    public class EventDetailInfoCommand
    {
    }
}
