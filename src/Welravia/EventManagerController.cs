/*
 * Coordinates the event system: it creates the quest, direction and level-change child view models
 * and routes event data to the child matching each event's type. Commands from the event
 * aggregator are forwarded to the EventManager view model, and every conversation PostEnd of any
 * type clears the current event info. A refresh first resets everything, then reapplies whichever
 * of the event, quest and direction infos the command carries.
 */
using System;
using Welravia;
using uFrame.Kernel;
using UnityEngine;
using UniRx;
using UnityEngine.EventSystems;
using uFrame.IOC;
using uFrame.MVVM;


namespace Welravia
{
    [uFrame.Kernel.uFrameComponent()]
    public class EventManagerController : EventManagerControllerBase
    {
        /// <summary>
        /// These injected controllers are used in InitializeEventManager to build the child view
        /// models, so they must be resolved before it runs.
        /// </summary>
        [uFrame.IOC.Inject]
        public QuestManagerController questManagerController;
        [uFrame.IOC.Inject]
        public DirectionManagerController directionManagerController;
        [uFrame.IOC.Inject]
        public LevelChangeManagerController levelChangeManagerController;

        public override void Setup()
        {
            base.Setup();
            this.OnEvent<RefreshAllEventDataCommand>().Subscribe(a =>
            {
                // Execute passes the command to RefreshAllEventData on the same view model.
                base.EventManager.Execute(a);
            }).DisposeWith(EventManager);

            this.OnEvent<ResetAllEventDataCommand>().Subscribe((_) =>
            {
                base.EventManager.ExecuteResetAllEventData();
            }).DisposeWith(EventManager);

            this.OnEvent<ResetEventDataCommand>().Subscribe((_) =>
            {
                base.EventManager.ExecuteResetEventData();
            }).DisposeWith(EventManager);

            // No EventType filter is applied here, so the end of a quest, direction or
            // level-change conversation all clear CurEventInfo.
            this.OnEvent<ConversationEvent>().Where(a => a.State == ConversationEventState.PostEnd).Subscribe((_) =>
            {
                base.EventManager.ExecuteResetEventData();
            }).DisposeWith(EventManager);
        }

        public override void InitializeEventManager(Welravia.EventManagerViewModel eventManager)
        {
            base.InitializeEventManager(eventManager);
            eventManager.QuestManager = questManagerController.CreateQuestManager();
            eventManager.DirectionManager = directionManagerController.CreateDirectionManager();
            eventManager.LevelChangeManager = levelChangeManagerController.CreateLevelChangeManager();
        }

        public override void SetupEventData(Welravia.EventManagerViewModel eventManager, Welravia.EventInfo eventInfo)
        {
            Debug.Log("[SetupEventData]");
            base.SetupEventData(eventManager, eventInfo);
            
            // The info is stored before dispatch. A type other than Quest, Direction or
            // LevelChange is only stored and set up nowhere else.
            eventManager.CurEventInfo = eventInfo;
            if (eventManager.CurEventInfo.EventType == EventType.Quest)
            {
                eventManager.QuestManager.ExecuteSetupQuest(eventManager.CurEventInfo.QuestInfo);
            }
            else if (eventManager.CurEventInfo.EventType == EventType.Direction)
            {
                eventManager.DirectionManager.ExecuteSetupDirection(eventManager.CurEventInfo.DirectionInfo);
            }
            else if (eventManager.CurEventInfo.EventType == EventType.LevelChange)
            {
                eventManager.LevelChangeManager.ExecuteSetupLevelChange(eventManager.CurEventInfo.LevelChangeInfo);
            }
        }

        public override void RefreshAllEventData(Welravia.EventManagerViewModel eventManager, Welravia.RefreshAllEventDataCommand data)
        {
            base.RefreshAllEventData(eventManager, data);
            Debug.Log("[RefreshAllEventData]");
            
            // EventManagerViewModel 초기화. 하지만 EventInfo Reference는 지우지 않음.
            eventManager.ExecuteResetAllEventData();
            
            // Each part is optional. A null EventInfo leaves CurEventInfo cleared by the reset
            // above, and the quest and direction refreshes run even without it.
            if (data.EventInfo != null)
            {
                // CurEventInfo 갱신
                eventManager.ExecuteSetupEventData(data.EventInfo);
            }

            if (data.QuestInfo != null)
            {
                // Has Valid Quest
                eventManager.QuestManager.ExecuteRefreshQuest(data.QuestInfo);
            }
            
            if (data.DirectionInfo != null)
            {
                eventManager.DirectionManager.ExecuteRefreshDirection(data.DirectionInfo);
            }
        }

        public override void ResetAllEventData(Welravia.EventManagerViewModel eventManager)
        {
            base.ResetAllEventData(eventManager);
            Debug.Log("[ResetAllEventData]");
            // This calls the override directly rather than through Execute, clearing CurEventInfo
            // before the children are reset.
            ResetEventData(eventManager);
            
            // Only the quest and direction child managers are reset here; the level-change manager
            // keeps its state.
            eventManager.QuestManager.ExecuteResetQuest();
            eventManager.DirectionManager.ExecuteResetDirection();
        }

        public override void ResetEventData(Welravia.EventManagerViewModel eventManager)
        {
            base.ResetEventData(eventManager);
            Debug.Log("[ResetEventData]");
            // Only the reference is dropped; the info object and the child managers are left
            // unchanged.
            eventManager.CurEventInfo = null;
        }
    }
    
}
