/*
 * Turns gameplay commands into Dialogue System conversations and exposes event-condition checks to
 * Lua. Setup subscribes handlers on the uFrame event aggregator. Start-event commands may pass
 * through a quest or purchase popup before StartEvent prepares event data, switches game status
 * and starts the conversation. Gossip commands become barks, and conversation pre-end events
 * unlock journal items. FindValidConversationCommandHandler picks the first usable conversation
 * from a comma-separated list and stores its start information on the sender. While the component
 * is enabled, Lua scripts can call CheckEventCondition and CheckGalleryEventAvailable, which read
 * quest state through QuestLog and the injected event manager.
 */
using System;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UniRx;
using UnityEngine;

namespace Welravia
{
    public class EventManagerService : EventManagerServiceBase
    {

        /// <summary>
        /// Supplied by the uFrame container under the "GameManager" id; gossip and event start read
        /// GameStatus and EventManager through it.
        /// </summary>
        [uFrame.IOC.Inject("GameManager")]
        public GameManagerViewModel gameManager;

        /// <summary>
        /// Supplied under the "EventManager" id and used by the Lua condition checks to read the
        /// current quest or direction.
        /// </summary>
        [uFrame.IOC.Inject("EventManager")]
        public EventManagerViewModel eventManager;

        public EventManagerService() : base()
        {
        }

        /// <summary>
        /// Lua can call these names only while the component is enabled. Type.GetMethod(string)
        /// finds public methods only, so the registered methods must stay public.
        /// </summary>
        void OnEnable()
        {
            Lua.RegisterFunction("CheckEventCondition", this, typeof(EventManagerService).GetMethod("CheckEventCondition"));
            // Both Lua names map to the same C# method, CheckEventCondition.
            Lua.RegisterFunction("CheckQuestEventCondition", this, typeof(EventManagerService).GetMethod("CheckEventCondition"));
            Lua.RegisterFunction("CheckGalleryEventAvailable", this, typeof(EventManagerService).GetMethod("CheckGalleryEventAvailable"));
        }

        /// <summary>
        /// The names unregistered here must match the ones registered in OnEnable exactly, or stale
        /// bindings stay in Lua.
        /// </summary>
        void OnDisable()
        {
            Lua.UnregisterFunction("CheckEventCondition");
            Lua.UnregisterFunction("CheckQuestEventCondition");
            Lua.UnregisterFunction("CheckGalleryEventAvailable");
        }

        public override void Setup()
        {
            base.Setup();

            // Every subscription is tied to this service through DisposeWith, so the handlers stop
            // when the service is disposed.
            this.OnEvent<StartEventCommand>().Subscribe(StartEventCommandHandler).DisposeWith(this);
            this.OnEvent<StartNPCGossipCommand>().Subscribe(a => { StartGossip(a.conversationTitle, a.speaker, a.barkHistory); }).DisposeWith(this);
            // The player gossip command takes the same bark path as the NPC one, passing only
            // title, speaker and history.
            this.OnEvent<StartPlayerGossipCommand>().Subscribe(a => { StartGossip(a.conversationTitle, a.speaker, a.barkHistory); }).DisposeWith(this);
            // Journal unlocking runs once per conversation, at its PreEnd state, and only for
            // Quest and Direction events.
            this.OnEvent<ConversationEvent>().Where(a => a.State == ConversationEventState.PreEnd && (a.EventType == EventType.Quest || a.EventType == EventType.Direction)).Subscribe(a => { UnlockJournalItems(a.EventType); }).DisposeWith(this);

            this.OnEvent<StartMinigameConversationCommand>().Subscribe(a => { StartMinigameConversation(a.ConversationInfo); }).DisposeWith(this);
        }

        protected override void Start()
        {
            base.Start();

            // AllowLuaExceptions is a static DialogueManager setting, so it applies to every Lua
            // call in the game, including the functions registered above.
            PixelCrushers.DialogueSystem.DialogueManager.AllowLuaExceptions = true;

        }

        /// <summary>
        /// Walks the comma-separated AvailableConversationList in order and stores the first usable
        /// candidate on data.Sender.ConversationInfo. If no candidate qualifies, that stays null.
        /// The start entry is the destination of the first PC response, or else of the first NPC
        /// response, of the conversation's first state.
        /// </summary>
        public override void FindValidConversationCommandHandler(FindValidConversationCommand data)
        {
            base.FindValidConversationCommandHandler(data);

            Debug.Log("---- FindValidConversationCommandHandler ----");
            Debug.Log("availableEventList : " + data.AvailableConversationList);
            var availableEvent = data.AvailableConversationList.Split(',');

            // Takes the text after the first '/' of the first entry; for a list "A/B,C/D" this is
            // "B". It feeds only the gallery check.
            var cur_cutscene = availableEvent[0].Split('/')[1];

            //Sender의 conversationData를 초기화해줌. 
            data.Sender.ConversationInfo = null;

            // A gallery candidate ends the search only when the gallery check passes; otherwise
            // the loop goes on to the next entry.
            for (int i = 0; i < availableEvent.Length; i++)
            {
                var conversationInfo = new ConversationInfo(availableEvent[i]);

                Debug.LogFormat("Event : {0}, Type : {1}", availableEvent[i], conversationInfo.ConversationType);

                if (conversationInfo.ConversationType == ConversationType.Gallery) {
                    if(IsGalleryEventAvailable(cur_cutscene)) {
                        Debug.Log("It has gallery.");
                        data.Sender.ConversationInfo = new EventInfo(availableEvent[i]);
                        
                        break;
                    }
                }
                else if (conversationInfo.ConversationType == ConversationType.Minigame || conversationInfo.ConversationType == ConversationType.Quest || conversationInfo.ConversationType == ConversationType.Direction
                        || conversationInfo.ConversationType == ConversationType.LevelChange || conversationInfo.ConversationType == ConversationType.Tutorial || conversationInfo.ConversationType == ConversationType.GossipTouch
                        ||    conversationInfo.ConversationType == ConversationType.GossipTouchPlayer)
                {
                    // Building a ConversationModel evaluates the database's conditions, so
                    // HasValidEntry tells whether this conversation can currently start at all.
                    var conversation = new ConversationModel(DialogueManager.MasterDatabase, availableEvent[i],null,null,true,null,-1,true,true);

                    if (!conversation.HasValidEntry)
                        continue;

                    Debug.LogFormat("{0} : {1}", i, availableEvent[i]);

                    Debug.Log("pcResponses.length : " + conversation.FirstState.pcResponses.Length);
                    Debug.Log("npcResponses.length : " + conversation.FirstState.npcResponses.Length);

                    //퀘스트 이벤트
                    if (conversationInfo.ConversationType == ConversationType.Quest)
                    {
                        // Quest events keep the start entry's Title as their EventDetailInfo,
                        // which StartEventCommandHandler later reads through QuestInfo.
                        var eventData = new EventInfo(availableEvent[i]);
                          DialogueEntry testEntry = null;

                        if (conversation.FirstState.pcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.pcResponses[0].destinationEntry;
                        }
                        else if (conversation.FirstState.npcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.npcResponses[0].destinationEntry;
                        }

                        eventData.StartDialogueEntryID = testEntry.id;
                        eventData.QuestInfo = new EventDetailInfo(testEntry.Title);

                        Debug.Log("eventInfo.StartDialogueEntryID : " + eventData.StartDialogueEntryID);

                        data.Sender.ConversationInfo = eventData;
                    }
                    //방향 이벤트
                    else if (conversationInfo.ConversationType == ConversationType.Direction)
                    {
                        var eventData = new EventInfo(availableEvent[i]);
                        DialogueEntry testEntry = null;

                        if (conversation.FirstState.pcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.pcResponses[0].destinationEntry;

                        }
                        else if (conversation.FirstState.npcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.npcResponses[0].destinationEntry;
                        }

                        eventData.StartDialogueEntryID = testEntry.id;
                        eventData.DirectionInfo = new EventDetailInfo(testEntry.Title);

                        data.Sender.ConversationInfo = eventData;
                    }
                    //발언 이벤트(GossipTouch, GossipAuto)
                    else if (conversationInfo.ConversationType == ConversationType.GossipTouch || conversationInfo.ConversationType == ConversationType.GossipAuto || conversationInfo.ConversationType == ConversationType.GossipTouchPlayer)
                    {
                        // Gossip candidates get a GossipInfo with only a start entry and no detail
                        // info.
                        var eventData = new GossipInfo(availableEvent[i]);
                        DialogueEntry testEntry = null;

                        if (conversation.FirstState.pcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.pcResponses[0].destinationEntry;

                        }
                        else if (conversation.FirstState.npcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.npcResponses[0].destinationEntry;
                        }

                        eventData.StartDialogueEntryID = testEntry.id;
                        data.Sender.ConversationInfo = eventData;
                    }
                    else if (conversationInfo.ConversationType == ConversationType.LevelChange)
                    {

                        var eventData = new EventInfo(availableEvent[i]);
                        DialogueEntry testEntry = null;

                        if (conversation.FirstState.pcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.pcResponses[0].destinationEntry;

                        }
                        else if (conversation.FirstState.npcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.npcResponses[0].destinationEntry;
                        }

                        eventData.StartDialogueEntryID = testEntry.id;
                        eventData.LevelChangeInfo = new EventDetailInfo(testEntry.Title);

                        data.Sender.ConversationInfo = eventData;
                    }
                    else if (conversationInfo.ConversationType == ConversationType.Minigame)
                    {

                        Debug.Log("ConversationType : Minigame");

                        // Minigames use a plain ConversationInfo rather than an EventInfo, so they
                        // go through StartMinigameConversationCommand, not StartEvent.
                        var eventData = new ConversationInfo(availableEvent[i]);
                        DialogueEntry testEntry = null;

                        if (conversation.FirstState.pcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.pcResponses[0].destinationEntry;

                        }
                        else if (conversation.FirstState.npcResponses.Length > 0)
                        {
                            testEntry = conversation.FirstState.npcResponses[0].destinationEntry;
                        }

                        eventData.StartDialogueEntryID = testEntry.id;

                        data.Sender.ConversationInfo = eventData;
                    }
                    else if (conversationInfo.ConversationType == ConversationType.Tutorial)
                    {
                    }

                    // Reached by every listed type whose conversation has a valid entry, so the
                    // first such entry in list order wins.
                    break;
                }
            }

            
        }

        /// <summary>
        /// Chooses between starting the event at once and showing a popup first. Quests at entry 1
        /// show a confirmation popup unless NoPopup is set. Direction events tied to an unpurchased
        /// IAP key show the purchase popup. Every other case starts immediately.
        /// </summary>
        void StartEventCommandHandler(StartEventCommand arg)
        {
            var eventInfo = arg.EventInfo;

            if (eventInfo == null) {
                Debug.LogError("eventInfoContainer is null");

                return;
            }

            Debug.Log("eventInfo.StartDialogueEntryID : " + eventInfo.StartDialogueEntryID);

            if (eventInfo.EventType == EventType.Quest)
            {
                //퀘스트 이벤트는 튜토리얼 이벤트를 제외하고 1스텝일 경우 팝업띄운다.
                if (eventInfo.QuestInfo.EntryNum == 1 && !arg.NoPopup)
                    ShowQuestPopup(eventInfo);
                else
                    StartEvent(eventInfo);
            }
            else if (eventInfo.EventType == EventType.Direction)
            {
                if (eventInfo.DirectionInfo.IsIAPEvent() && !AutoSingletonManager<EncryptedStorage>.Instance.IsPurchased(eventInfo.DirectionInfo.GetIAPEventKey()))
                    ShowIAPDirectionPurchasePopup(eventInfo);
                else
                    StartEvent(eventInfo);
            }
            else
                StartEvent(eventInfo);
        }

        /// <summary>
        /// The event starts only from the popup's OK callback, so declining leaves game status
        /// unchanged.
        /// </summary>
        private void ShowQuestPopup(EventInfo eventInfo) {
            ShowQuestPopupUICommand cmd = new ShowQuestPopupUICommand();
            cmd.QuestInfo = eventInfo.QuestInfo;
            cmd.OkCallback = () =>
            {
                StartEvent(eventInfo);
                
            };

            Publish<ShowQuestPopupUICommand>(cmd);
        }

        /// <summary>
        /// Builds a modal offering the paid direction event. The Yes button either buys and starts
        /// it or, when the player cannot afford purchaseCost, publishes the predefined
        /// not-enough-currency popup. Footer1 lists the London journal items the event would grant
        /// and is omitted when there are none. The modal goes straight through the kernel's
        /// EventAggregator.
        /// </summary>
        private void ShowIAPDirectionPurchasePopup(EventInfo eventInfo) {
            var journalName = GetLondonJournalNames(eventInfo);
             var purchaseCost = AutoSingletonManager<EncryptedStorage>.Instance.GetNCIAPProductInfo(eventInfo.DirectionInfo.GetIAPEventKey()).purchaseCost;
            UnityEngine.Events.UnityAction yesCallback;

            // Affordability is checked once, when the popup is built, and decides which Yes
            // callback is attached.
            if (AutoSingletonManager<EncryptedStorage>.Instance.IsCurrencyPayble(purchaseCost))
            {
                yesCallback = () => { PurchaseIAPDirectionEvent(eventInfo); };
            }
            else
            {
                yesCallback = () =>
                {
                    Publish<ShowPredefinedPopupCommand>(new ShowPredefinedPopupCommand() { PredefinedPopupType = PredefinedPopupType.NoEnoughGoToIAPShop });
                };
            }

            uFrame.Kernel.uFrameKernel.EventAggregator.Publish(
            new ShowModalPopupCommand()
            {
                Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header),
                Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_FindSecretDirection_Description),
                Footer1 = !string.IsNullOrEmpty(journalName) ? string.Format(AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_AcquirableLondonJournal), journalName) : null,
                Footer2 =  string.Format(AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_PriceWithGoldIcon), purchaseCost),
                YesCallback = yesCallback,
                YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Start),
                NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_NextTime)
            });
        }

        /// <summary>
        /// Reads the Lua quest field "Entry_&lt;EntryNum&gt;_Journal" for the event's quest or
        /// direction detail. For EntryNum 2 this is "Entry_2_Journal". The field holds
        /// comma-separated data keys. Returns the localized names of the London journal items
        /// joined by ",", or null when the field is empty or nil or names no such item.
        /// </summary>
        private string GetLondonJournalNames(EventInfo eventInfo)
        {
            EventDetailInfo eventDetail = null;

            // Any type other than Quest reads DirectionInfo.
            if (eventInfo.EventType == EventType.Quest)
                eventDetail = eventInfo.QuestInfo;
            else
                eventDetail = eventInfo.DirectionInfo;

            string eventJournal = null;
            var result = DialogueLua.GetQuestField(eventDetail.MainName, "Entry_" + eventDetail.EntryNum + "_Journal");
            eventJournal = result.AsString;

            // The substring test on the whole field quickly rejects fields with no London items
            // before any splitting.
            if (MMTools.IsNullOrEmptyOrNil(eventJournal) || !eventJournal.Contains("LondonJournalItem"))
            {
                Debug.Log("eventJournal is null or doesn't contain londonJournalItem. eventjournal : " + eventJournal);
                return null;
            }

            var journalArray = eventJournal.Split(',');
            var stringBuilder = new System.Text.StringBuilder();

            for (int i = 0; i < journalArray.Length; i++)
            {
                // Keys for other journal kinds in the same field are skipped here;
                // UnlockJournalItems handles them.
                if (!journalArray[i].Contains("LondonJournalItem"))
                    continue;

                var itemData = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_LondonJournalItemData>(journalArray[i]);

                if (stringBuilder.Length > 0)
                    stringBuilder.Append(",");

                stringBuilder.Append(AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(itemData.localizedName));
            }

            Debug.Log("result : " + stringBuilder.ToString());

            return stringBuilder.ToString();
        }

        /// <summary>
        /// StartEvent runs only when Purchase reports success, so a failed purchase leaves the
        /// event unstarted.
        /// </summary>
        private void PurchaseIAPDirectionEvent(EventInfo EventInfo)
        {
            if (AutoSingletonManager<EncryptedStorage>.Instance.Purchase(EventInfo.DirectionInfo.GetIAPEventKey()))
                StartEvent(EventInfo);
        }
        /// <summary>
        /// Lua condition for whether a named event step may fire. The name's first '_' segment
        /// gives the event type, and EventSerial parses the event and entry numbers. During a
        /// running quest or direction, only a step of the same event number qualifies. The quest
        /// must be Active, the step Unassigned, and the preceding-step rules must pass. When no
        /// event of that type is running, only entry 1 qualifies, and only if the whole event
        /// "&lt;Type&gt;_&lt;eventNum&gt;" is still Unassigned.
        /// </summary>
        public bool CheckEventCondition(string eventFullName)
        {
            Debug.Log("eventName : " + eventFullName);

            var eventType = MMTools.ConvertStringToEnum<EventType>(eventFullName.Split('_')[0]);
            var eventSerial = new EventSerial(eventFullName);

            //같은 이벤트의 단계일 경우
            bool isDuringEvent = false;

            // Types other than Quest and Direction never count as running, so they can pass only
            // through the entry-1 branch.
            if (eventType == EventType.Quest)
                isDuringEvent = eventManager.QuestManager.IsOnQuest;
            else if (eventType == EventType.Direction)
                isDuringEvent = eventManager.DirectionManager.IsOnDirection;

            if (isDuringEvent)
            {
                Debug.Log("on event");


                EventDetailInfo eventDetailInfo = null;
                if (eventType == EventType.Quest)
                    eventDetailInfo = eventManager.QuestManager.CurQuestInfo;
                else
                    eventDetailInfo = eventManager.DirectionManager.CurDirectionInfo;

                if (eventDetailInfo.EventNum == eventSerial.eventNum)
                {
                    var questState = QuestLog.GetQuestState(eventDetailInfo.MainName);
                    var entryState = QuestLog.GetQuestEntryState(eventDetailInfo.MainName, eventSerial.entryNum);

                    Debug.LogFormat("eventState : {0}, eventEntryState : {1}", questState, entryState);

                    if (questState == QuestState.Active && entryState == QuestState.Unassigned && CheckPrecedingEvent(eventType, eventSerial))
                    {
                        Debug.Log("condition is true");
                        return true;
                    }
                }
            }
            else if (eventSerial.entryNum == 1)
            { //같은 이벤트가 아닐 경우
              // 1이면 트리거 스톤임.

                Debug.Log("this is trigger stone");

                // Rebuilds the quest name from the type and number without the entry part;
                // "Quest_12_1" is looked up as "Quest_12".
                var name = eventType + "_" + eventSerial.eventNum;
                var questState = QuestLog.GetQuestState(name);

                Debug.LogFormat("eventState : {0}", questState);

                if (questState == QuestState.Unassigned)
                {
                    Debug.Log("condition is true");
                    return true;
                }
            }

            Debug.Log("condition is false");
            return false;
        }

        /// <summary>
        /// Applies the current event's progress type to decide whether earlier steps allow this
        /// one. Linear needs every lower entry to be Success. Parallel and ConditionalParallel gate
        /// only their last entry. Optional always passes. An unrecognised progress type logs an
        /// error and returns false.
        /// </summary>
        private bool CheckPrecedingEvent(EventType eventType, EventSerial questSerial)
        {
            Debug.Log("[CheckPrecedingEvent]");

            EventDetailInfo eventDetailInfo = null;

            if (eventType == EventType.Quest)
                eventDetailInfo = eventManager.QuestManager.CurQuestInfo;
            else if (eventType == EventType.Direction)
                eventDetailInfo = eventManager.DirectionManager.CurDirectionInfo;
            else
            {
                Debug.LogError("Should not occur!!. please this eventtype cann't be checked : " + eventType);
            }

            Debug.LogFormat("Quest : {0}, Stone : {1}, Type : {2}", questSerial.eventNum, questSerial.entryNum, eventDetailInfo.EventProgressType);

            if (eventDetailInfo.EventProgressType == EventProgressType.Linear)
            {
                // For entryNum 3 this checks entries 1 and 2; for entryNum 1 the loop does not run
                // and the method falls through to true.
                for (int i = 1; i < questSerial.entryNum; i++)
                {
                    if (eventDetailInfo.GetEventEntryState(i) != QuestState.Success)
                    {
                        Debug.LogFormat("Entry_{0}_State : {1}", i, eventDetailInfo.GetEventEntryState(i).ToString());
                        return false;
                    }
                }
            }
            else if (eventDetailInfo.EventProgressType == EventProgressType.Parallel)
            {
                if (eventDetailInfo.EntrySize == questSerial.entryNum)
                {
                    //마지막 스텝이라면 랜덤 형식이니까 모든 이벤트가 끝나있어야한다.
                    return (eventDetailInfo.EntrySize - 1 == eventDetailInfo.GetCompletedEntryCount());
                }
                else
                {
                    return true;
                }
            }
            else if (eventDetailInfo.EventProgressType == EventProgressType.ConditionalParallel)
            {
                if (eventDetailInfo.EntrySize == questSerial.entryNum)
                {
                    //마지막 스텝이라면 필수 이벤트의 컴플리트 여부로 판단
                    var essentialStoneNum = DialogueLua.GetQuestField(eventDetailInfo.MainName, "EssentialStoneNum").AsInt;

                    return eventDetailInfo.GetEventEntryState(essentialStoneNum) == QuestState.Success;
                }
                else
                {
                    return true;
                }
            }
            else if (eventDetailInfo.EventProgressType == EventProgressType.Optional)
            {
                return true;
            }
            else {
                Debug.LogError("Should not occur!!. please check if quest type is null");
                return false;
            }

            // Only the Linear branch reaches this point; every other branch returns on its own.
            Debug.Log("CheckPrecedingEvent - true");
            return true;
        }

        private void StartMinigameConversation(ConversationInfo conversationInfo)
        {
            StartConverstaion(conversationInfo);
        }

        /// <summary>
        /// Barks only while the game is in the Normal status; gossip requested during an event or
        /// any other status is dropped.
        /// </summary>
        private void StartGossip(string eventName, Transform speaker, BarkHistory barkHistory)
        {
            Debug.Log("[StartGossip] " + eventName);

            if (gameManager.GameStatus == GameStatus.Normal)
            {
                DialogueManager.Bark(eventName, speaker, barkHistory);
            }
        }

        /// <summary>
        /// Tutorials only publish TutorialStartEvent and skip event setup and the status change.
        /// Other events run ExecuteSetupEventData first, because the status command then reads the
        /// event type back from CurEventInfo. Both paths then start the conversation.
        /// </summary>
        private void StartEvent(EventInfo eventInfo)
        {
            Debug.Log("[StartEvent] " + eventInfo.ConversationName);
            Debug.Log("[StartDialogueEntryID] " + eventInfo.StartDialogueEntryID);

            if (eventInfo.EventType == EventType.Tutorial)
            {
                Publish(default(TutorialStartEvent));
            }
            else
            {
                gameManager.EventManager.ExecuteSetupEventData(eventInfo);
                Publish<GameStatusChangeCommand>(new GameStatusChangeCommand() { NextStatus = GameStatus.Event, NextEventType = gameManager.EventManager.CurEventInfo.EventType });
            }

            Debug.Log("[StartDialogueEntryID] " + eventInfo.StartDialogueEntryID);
            StartConverstaion(eventInfo);
        }

        /// <summary>
        /// Looks up the conversation by name and resolves its actor and conversant names to scene
        /// objects through MMTools. Either participant whose object is not found is passed as a
        /// null transform. The conversation starts at StartDialogueEntryID, the entry chosen in
        /// FindValidConversationCommandHandler.
        /// </summary>
        private void StartConverstaion(ConversationInfo conversationInfo)
        {
            Debug.Log("[StartConversation] " + conversationInfo.ConversationName);
            Debug.Log("conversationInfo.StartDialogueEntryID : " + conversationInfo.StartDialogueEntryID);

            var database = DialogueManager.Instance.MasterDatabase;
            var conversation = database.GetConversation(conversationInfo.ConversationName);

            var actorName = database.GetActor(conversation.ActorID).Name;
            var conversantName = database.GetActor(conversation.ConversantID).Name;

            var actorObject = MMTools.GetObject(MMTools.GetObjectType(actorName), actorName);
            var conversantObject = MMTools.GetObject(MMTools.GetObjectType(conversantName), conversantName);

            Debug.LogFormat("title : {0}, actorName : {1}, conversantName : {2}", conversation == null ? null : conversation.Title, actorObject == null ? null : actorObject.transform.name, conversantObject == null ? null : conversantObject.transform.name);
            Debug.Log("conversationInfo.StartDialogueEntryID : " + conversationInfo.StartDialogueEntryID);

            DialogueManager.StartConversation(conversation.Title, actorObject == null ? null : actorObject.transform, conversantObject == null ? null : conversantObject.transform, conversationInfo.StartDialogueEntryID);
        }

        /// <summary>
        /// The name argument is not read, so every gallery check, from C# or from Lua, passes.
        /// </summary>
        bool IsGalleryEventAvailable(string objName)
        {
            return true; //true < 갤러리를 무조건 오픈하도록 하는것으로 결정함
        }

        /// <summary>
        /// Lua-facing wrapper, registered in OnEnable, around IsGalleryEventAvailable.
        /// </summary>
        public bool CheckGalleryEventAvailable(string objName)
        {
            Debug.Log("[CheckGalleryEventAvailable]");

            return IsGalleryEventAvailable(objName);
        }

        /// <summary>
        /// Reads the ending step's "Entry_&lt;n&gt;_Journal" Lua field and publishes one unlock
        /// command per recognised key. Quests take the step from CurEventInfo.QuestInfo, directions
        /// from DirectionManager.CurDirectionInfo. Keys are matched by substring in a fixed order,
        /// so a key containing more than one marker goes to the first match. Keys with no marker
        /// are ignored.
        /// </summary>
        private void UnlockJournalItems(EventType eventType)
        {
            Debug.Log("[UnlockJournalItems] " + eventType.ToString());
            string entryJournalGDEKeys = null;

            if (eventType == EventType.Quest)
            {
                var eventDetailInfo = gameManager.EventManager.CurEventInfo.QuestInfo;

                var result = DialogueLua.GetQuestField(eventDetailInfo.MainName, "Entry_" + eventDetailInfo.EntryNum + "_Journal");
                entryJournalGDEKeys = result.AsString;

                Debug.LogFormat("hi {0},{1}", eventDetailInfo.MainName,eventDetailInfo.EntryNum);
            }
            else if (eventType == EventType.Direction)
            {
                var eventDetailInfo = gameManager.EventManager.DirectionManager.CurDirectionInfo;
                entryJournalGDEKeys = DialogueLua.GetQuestField(eventDetailInfo.MainName, "Entry_" + eventDetailInfo.EntryNum + "_Journal").AsString;
            }

            // Any other event type leaves the keys null and returns here.
            if (MMTools.IsNullOrEmptyOrNil(entryJournalGDEKeys))
            {
                Debug.Log("Journal Unlock Event do not exist");
                return;
            }

            Debug.Log("entryJournalGDEKeys : " + entryJournalGDEKeys);

            var gdeKeyArray = entryJournalGDEKeys.Split(',');

            for (int i = 0; i < gdeKeyArray.Length; i++)
            {
                Debug.Log ("key : " + gdeKeyArray[i]);

                if (gdeKeyArray[i].Contains("QuestJournalItemInfo")) {
                    UnlockQuestJournalItemInfoCommand cmd = new UnlockQuestJournalItemInfoCommand();
                    cmd.ItemInfoGDEKey = gdeKeyArray[i];
                    cmd.ShouldShowMessage = true;
                    Publish(cmd);
                }
                else if (gdeKeyArray[i].Contains("LondonJournalItem")) {
                    UnlockLondonJournalItemCommand cmd = new UnlockLondonJournalItemCommand();
                    cmd.ItemGDEKey = gdeKeyArray[i];
                    Publish(cmd);
                }
                else if (gdeKeyArray[i].Contains("CharacterJournalItem")) {
                    UnlockCharacterJournalItemInfoCommand cmd = new UnlockCharacterJournalItemInfoCommand();
                    cmd.ItemGDEKey = gdeKeyArray[i];
                    cmd.ShouldShowMessage = true;
                    Publish(cmd);
                }
                   
            }
        }
    }

    /// <summary>
    /// Number pair parsed from an event name of the form
    /// "&lt;Type&gt;_&lt;eventNum&gt;[_&lt;entryNum&gt;]".
    /// </summary>
    public struct EventSerial
    {
        public int eventNum;
        public int entryNum;


        public EventSerial(string eventName)
        {
            // "Quest_12_3" gives eventNum 12 and entryNum 3, and "Quest_12" gives entryNum 0.
            // int.Parse throws when a number segment is not an integer, and a name with no '_'
            // fails on the index.
            var splitValue = eventName.Split('_');

            eventNum = int.Parse(splitValue[1]);
            entryNum = splitValue.Length > 2 ? int.Parse(splitValue[2]) : 0;
        }

        public EventSerial(int eventNum, int entryNum)
        {
            this.eventNum = eventNum;
            this.entryNum = entryNum;
        }
    }
}
