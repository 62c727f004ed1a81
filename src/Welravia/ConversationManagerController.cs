/*
 * Handles the conversation manager's commands. A setup call stores the incoming ConversationInfo
 * and passes its EventDetailInfo to the quest or direction manager, chosen by type. A reset clears
 * that info, and a full reset also resets both child managers. Setup ties the reset-event
 * subscriptions to the ConversationManager view model, including an automatic partial reset when a
 * conversation reaches PostEnd. InitializeConversationManager creates the child managers, so every
 * later setup or full reset depends on it having run.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Doozy.Engine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using Welravia.BezierSystem;
using uFrame.Kernel;
using uFrame.MVVM;
using System;
using UniRx;
using System.Linq;
using PixelCrushers.DialogueSystem;
using uFrame.IOC;

using DG.Tweening;


namespace Welravia
{
    public class ConversationManagerController : ConversationManagerControllerBase {

        [Inject]
        public QuestManagerController questManagerController;

        [Inject]
        public DirectionManagerController directionManagerController;

        public ConversationManagerController() { }
        public override void Setup()
        {
            base.Setup();
            // Each subscription is disposed with the ConversationManager view model, so it lasts
            // only as long as that model.
            this.OnEvent<ResetAllEventDataCommand>().Subscribe(_ =>
            {
                ConversationManager.ExecuteResetAllConversationData();
            }).DisposeWith(ConversationManager);

            this.OnEvent<ResetEventDataCommand>().Subscribe(_ =>
            {
                ConversationManager.ExecuteResetConversationData();
            }).DisposeWith(ConversationManager);

            // Only PostEnd triggers this clear. The End state, which the service uses to read
            // CurConversationInfo for journal unlocks, leaves the info in place.
            this.OnEvent<ConversationEvent>()
                .Where(a => a.State == ConversationEventState.PostEnd)
                .Subscribe(_ =>
                        {
                            ConversationManager.ExecuteResetConversationData();
                        }).DisposeWith(ConversationManager);
        }

        public override void InitializeConversationManager(ConversationManagerViewModel ConversationManager)
        {
            base.InitializeConversationManager(ConversationManager);
            // Both child managers must exist before SetupConversationData or
            // ResetAllConversationData run, because those methods call straight into them.
            ConversationManager.QuestManager = questManagerController.CreateQuestManager();
            ConversationManager.DirectionManager = directionManagerController.CreateDirectionManager();
        }

        public override void SetupConversationData(ConversationManagerViewModel conversationManager, ConversationInfo conversationInfo)
        {
            UnityEngine.Debug.Log("[SetupEventData]");
            base.SetupConversationData(conversationManager, conversationInfo);
            conversationManager.CurConversationInfo = conversationInfo;

            // Types other than Quest and Direction only record the info; no child manager is set
            // up for them.
            if(conversationManager.CurConversationInfo.Type == ConversationType.Quest)
            {
                conversationManager.QuestManager.ExecuteSetupQuest(conversationManager.CurConversationInfo.EventDetailInfo);
            }
            else if (conversationManager.CurConversationInfo.Type == ConversationType.Direction)
            {
                conversationManager.DirectionManager.ExecuteSetupDirection(conversationManager.CurConversationInfo.EventDetailInfo);
            }
        }

        public override void ResetAllConversationData(ConversationManagerViewModel conversationManager)
        {
            base.ResetAllConversationData(conversationManager);
            UnityEngine.Debug.Log("[ResetAllConverstaionData]");
            // Calls the override directly, so the base hook and the CurConversationInfo clear run
            // without a separate reset command being issued.
            ResetConversationData(conversationManager);
            conversationManager.QuestManager.ExecuteResetQuest();
            conversationManager.DirectionManager.ExecuteResetDirection();

        }

        public override void ResetConversationData(ConversationManagerViewModel conversationManager)
        {
            base.ResetConversationData(conversationManager);
            UnityEngine.Debug.Log("[ResetConversationData]");
            conversationManager.CurConversationInfo = null;
        }

    }
}
