/*
 * Drives the quest manager view model from conversation and reset events, and keeps quest progress
 * in the dialogue system's quest log and Lua variables. SetupQuest makes a quest current on its
 * first entry or moves the current quest on to a later entry. CompleteQuest marks that entry
 * successful and saves it as the last saved quest. RefreshQuest rebuilds the current quest from
 * stored state. The two analytics publishers share their timestamps: a start reports seconds since
 * the last end, and an end reports seconds since the last start.
 */
using System;
using Welravia;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using uFrame.MVVM;
using UniRx;

namespace Welravia
{
	public class QuestManagerController : QuestManagerControllerBase
	{
		/// <summary>
		/// Reset each time a start event is published; CompleteQuest measures quest duration from
		/// it.
		/// </summary>
		private DateTime m_questStartTime;
		/// <summary>
		/// Reset each time an end event is published; SetupQuest measures the gap between quests
		/// from it.
		/// </summary>
		private DateTime m_questEndTime;

		/// <summary>
		/// One instance per event type is reused, and its fields are overwritten before every
		/// Publish.
		/// </summary>
		private AnalyticsQuestStartEvent m_analyticsQuestStartEvent;
		private AnalyticsQuestEndEvent m_analyticsQuestEndEvent;

		public override void Setup()
		{
			base.Setup();
			// Each subscription is disposed with the quest manager view model, so it lasts exactly
			// as long as that view model.
			this.OnEvent<ResetGameDataCommand>().Subscribe(_ => OnResetGameData()).DisposeWith(EventManager.QuestManager);
			this.OnEvent<ConversationEvent>().Where(a => a.EventType == EventType.Quest && a.State == ConversationEventState.Cancel).Subscribe(_ => OnQuestCancel()).DisposeWith(EventManager.QuestManager);
			// A quest conversation's PreEnd completes the entry before PostEnd decides whether the
			// quest stays current.
			this.OnEvent<ConversationEvent>().Where(a => a.EventType == EventType.Quest && a.State == ConversationEventState.PreEnd).Subscribe(_ => OnQuestPreEnd()).DisposeWith(EventManager.QuestManager);
			this.OnEvent<ConversationEvent>().Where(a => a.EventType == EventType.Quest && a.State == ConversationEventState.PostEnd).Subscribe(_ => OnQuestPostEnd()).DisposeWith(EventManager.QuestManager);
			this.OnEvent<RefreshQuestCommand>().Subscribe(a => EventManager.QuestManager.ExecuteRefreshQuest(a.Argument)).DisposeWith(EventManager.QuestManager);
		}

		public override void CancelQuest(QuestManagerViewModel questManager)
		{
			base.CancelQuest(questManager);
			// Requires a current quest, because it is dereferenced without a null check.
			EventDetailInfo curQuestInfo = GameManager.EventManager.QuestManager.CurQuestInfo;
			QuestLog.SetQuestEntryState(curQuestInfo.MainName, curQuestInfo.EntryNum, QuestState.Unassigned);

			// When GetCompletedEntryCount returns 0 or 1, the whole quest goes back to Unassigned
			// and no quest remains current.
			if (curQuestInfo.GetCompletedEntryCount() <= 1)
			{
				QuestLog.SetQuestState(curQuestInfo.MainName, QuestState.Unassigned);
				questManager.CurQuestInfo = null;
			}
		}

		public override void InitializeQuestManager(QuestManagerViewModel questManager)
		{
			base.InitializeQuestManager(questManager);

			// Both times start at now, so the first quest start reports about zero seconds.
			this.m_questStartTime = DateTime.Now;
			this.m_questEndTime = DateTime.Now;
			this.m_analyticsQuestStartEvent = new AnalyticsQuestStartEvent();
			this.m_analyticsQuestEndEvent = new AnalyticsQuestEndEvent();
		}

		public override void SetupQuest(QuestManagerViewModel questManager, EventDetailInfo questInfo)
		{
			base.SetupQuest(questManager, questInfo);

			Debug.Log("SetupQuest");
			if (questInfo == null)
				return;

			Debug.LogFormat("eventNum : {0}, entryNum : {1}", questInfo.EventNum, questInfo.EntryNum);
			Debug.Log("questManager.CurQuestInfo == null : " + (questManager.CurQuestInfo == null));

			// Begin quest
			if (questInfo.EntryNum == 1)
				questManager.CurQuestInfo = (questInfo);

			// Last Entry already unlocked
			else
			{
				// Requires a current quest set by an earlier entry 1.
				questManager.CurQuestInfo.SetEntryNum(questInfo.EntryNum);
			}

			questManager.CurQuestInfo.SetEventEntryState(questInfo.EntryNum, QuestState.Active);
			// Only event 1, entry 1 unlocks an achievement here; the other achievements come from
			// CompleteQuest.
			if(questInfo.EventNum == 1 && questInfo.EntryNum == 1)
				CheckAndUnlockQuestAchievement(questInfo);
			// If the previous quest ended 90 seconds ago, Timespan is 90. Publishing also restarts
			// the duration clock.
			PublishQuestStartAnalyticsEvent(questManager.CurQuestInfo.FullName, (int) (DateTime.Now.Subtract(m_questEndTime)).TotalSeconds);
		}
		public override void CompleteQuest(QuestManagerViewModel questManager)
		{
			base.CompleteQuest(questManager);

			Debug.Log("CompleteQuest");
			EventDetailInfo questInfo = questManager.CurQuestInfo;
			// The entry is marked before IsCompleted is checked, so the final entry counts towards
			// completion.
			questInfo.SetEventEntryState(questInfo.EntryNum, QuestState.Success);
			Debug.LogFormat("entryNum : {0}, entrySize : {1}", questManager.CurQuestInfo.EntryNum, questManager.CurQuestInfo.EntrySize);
			// ResetQuest clears these variables and RefreshQuest restores them.
			DialogueLua.SetVariable("LastSavedQuestMainName", questManager.CurQuestInfo.MainName);
			DialogueLua.SetVariable("LastSavedQuestFullName", questManager.CurQuestInfo.FullName);

			PublishQuestEndAnalyticsEvent(questManager.CurQuestInfo.FullName, (int) (DateTime.Now.Subtract(this.m_questStartTime)).TotalSeconds);

			// Complete the entire quest if all entries are completed
			if (questInfo.IsCompleted())
			{
				Debug.Log("Last Entry!");
				// This quest field stays set after the quest is reset or refreshed.
				DialogueLua.SetQuestField(questInfo.MainName, "IsCompletedAtLeastOnce", true);
				CheckAndUnlockQuestAchievement(questManager.CurQuestInfo);
			}
		}

		public override void ResetQuest(QuestManagerViewModel questManager)
		{
			base.ResetQuest(questManager);

			Debug.Log("ResetQuest");
			questManager.CurQuestInfo = null;
			DialogueLua.SetVariable("LastSavedQuestMainName", string.Empty);
			DialogueLua.SetVariable("LastSavedQuestFullName", string.Empty);
		}

		public override void RefreshQuest(QuestManagerViewModel questManager, EventDetailInfo questDetailInfo)
		{
			base.RefreshQuest(questManager, questDetailInfo);
			
			Debug.Log("RefreshQuest");
			// The reset runs first, so null or Unassigned input leaves no quest current.
			questManager.ExecuteResetQuest();

			// Unassigned: Uncomplete;
			if (questDetailInfo != null && questDetailInfo.GetEventState() != QuestState.Unassigned)
			{
				// EntryNum 0 means no entry is in progress.
				if (questDetailInfo.EntryNum != 0 && questDetailInfo.GetEventEntryState(questDetailInfo.EntryNum) == QuestState.Success)
				{
					DialogueLua.SetVariable("LastSavedQuestMainName", questDetailInfo.MainName);
					DialogueLua.SetVariable("LastSavedQuestFullName", questDetailInfo.FullName);
				}

				// An unfinished quest becomes current at entry 0, ready for SetupQuest to advance
				// it.
				if (questDetailInfo.GetEventState() != QuestState.Success)
				{
					questManager.CurQuestInfo = questDetailInfo;
					questManager.CurQuestInfo.SetEntryNum(0);
				}
			}
		}

		private void OnResetGameData()
		{
			EventManager.QuestManager.ExecuteResetQuest();
		}

		
		private void OnQuestCancel()
		{
			EventManager.QuestManager.ExecuteCancelQuest();
		}

		private void OnQuestPreEnd()
		{
			EventManager.QuestManager.ExecuteCompleteQuest();
		}

		private void OnQuestPostEnd()
		{
			// After a conversation ends, an unfinished quest stays current at entry 0 and a
			// finished quest is cleared. Both branches need a current quest.
			if (!EventManager.QuestManager.CurQuestInfo.IsCompleted())
				EventManager.QuestManager.CurQuestInfo.SetEntryNum(0);
			else
				EventManager.QuestManager.CurQuestInfo = null;
		}

		private void PublishQuestStartAnalyticsEvent(string questFullName, int timeSpan)
		{
			this.m_analyticsQuestStartEvent.EventID = questFullName;
			this.m_analyticsQuestStartEvent.Timespan = timeSpan;
			this.Publish<AnalyticsQuestStartEvent>(this.m_analyticsQuestStartEvent);
			// The start time is stamped after publishing, so the next end event measures from this
			// call.
			this.m_questStartTime = DateTime.Now;
		}

		private void PublishQuestEndAnalyticsEvent(string questFullName, int timeSpan)
		{
			this.m_analyticsQuestEndEvent.EventID = questFullName;
			this.m_analyticsQuestEndEvent.Timespan = timeSpan;
			this.Publish<AnalyticsQuestEndEvent>(this.m_analyticsQuestEndEvent);
			this.m_questEndTime = DateTime.Now;
		}

		private void CheckAndUnlockQuestAchievement(EventDetailInfo eventInfo)
		{
			Debug.Log("[CheckAndUnlockQuestAchievement] " + eventInfo.EventNum);
			if(eventInfo.EventNum == 1 && eventInfo.EntryNum == 1)
				this.Publish(new UnlockWelraviaAchievementCommand()
				{
					AchievementName = "BeginningOfStory"
				});
			else if(eventInfo.EventNum == 28 || eventInfo.EventNum == 29)
			{
				// Both quests must be Success in the quest log, so whichever of the two finishes
				// last triggers the achievement.
				if (QuestLog.GetQuestState("Quest_28") == QuestState.Success
				    && QuestLog.GetQuestState("Quest_29") == QuestState.Success)
				{
					this.Publish(new UnlockWelraviaAchievementCommand()
					{
						AchievementName = "HiddenStories"
					});
				}
			}
			else if (eventInfo.EventNum == 18)
			{
				// Published on every call for event 18, with no check of the quest log.
				this.Publish(new UnlockWelraviaAchievementCommand()
				{
					AchievementName = "SecretStory"
				});
			}
		}
	}
}
