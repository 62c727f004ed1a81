/*
 * Builds the achievement list from saved game data and unlocks entries by name. Load clears the
 * collection, creates one item per stored achievement record through the injected item controller,
 * and sets the dialogue variable AllAchievementUnlocked to match. UnlockWelraviaAchievement marks
 * a named item unlocked, publishes a game message and a new-notice command, and saves. When that
 * unlock completes the set, it also publishes an illustration unlock. RestoreAchievementItem
 * replays unlocks from quest and chapter state in the dialogue database, so Load must fill the
 * collection first or every lookup finds nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Services;
using uFrame.Kits;
using uFrame.Kits.ViewModels;
using PixelCrushers.DialogueSystem;
using TMPro;
using GameDataEditor;
using DarkTonic.MasterAudio;

namespace Welravia
{
    public class AchievementUIController : AchievementUIControllerBase
	{
		[uFrame.IOC.Inject]
		public AchievementItemController achievementItemController;

		/// <summary>
		/// Illustration ID sent in an UnlockIllustCommand once every loaded achievement is
		/// unlocked.
		/// </summary>
		const string _ACHIEVEMENT_ILLUST_ID = "Illust_3";

		public override void InitializeAchievementUI(AchievementUIViewModel achievementUI)
		{
			base.InitializeAchievementUI (achievementUI);
			// Loading during initialization fills the collection before any unlock or restore call
			// looks items up by name.
			Load (achievementUI);
		}
		
		public override void UnlockWelraviaAchievement(AchievementUIViewModel achievementUI, UnlockWelraviaAchievementCommand cmd)
        {
			base.UnlockWelraviaAchievement(achievementUI, cmd);

			Debug.LogFormat("Unlocked Achievement Name : {0}", cmd.AchievementName);

			// Matches on the stored record's name; an unknown name gives null and the method
			// returns with no effect.
			var tempItem = achievementUI.AchievementItemCollection.FirstOrDefault (item => string.Equals(item.GDEData.name, cmd.AchievementName));

			// An already unlocked item returns here, so repeat calls, such as those from
			// RestoreAchievementItem, publish no duplicate messages and do not save again.
			if (tempItem == null || tempItem.GDEData.isUnlocked)
			{
				return;
			}

			tempItem.GDEData.isUnlocked = true;
			achievementUI.ShouldRefreshUI = true;

			// The check runs after this item is marked, so unlocking the last locked item is what
			// triggers the illustration unlock.
			if(CheckAllAchievementUnlocked(achievementUI))
			{
				DialogueLua.SetVariable("AllAchievementUnlocked", true);

				UnlockIllustCommand unlockCommand = new UnlockIllustCommand ();
				unlockCommand.IllustID = _ACHIEVEMENT_ILLUST_ID;
				Publish (unlockCommand);
			}

			// The message text is the achievement's localized title, looked up by the record's
			// key.
			string message = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(tempItem.GDEData.localizedTitleKey);

			Publish (new EnqueueGameMessageCommand () {
				MessageInfo = new GameMessageInfo () {
					MessageType = GameMessageType.Achievement,
					Message = message
				}
			});

			Publish (new ShowAchievementUINewNoticeCommand () {
			});
			
			// Saving last persists the changed isUnlocked flag.
			GDEDataManager.Save ();
        }

		public override void Load(AchievementUIViewModel achievementUI)
		{
			base.Load (achievementUI);
			// Reset first so the variable ends up true only when the freshly loaded records are
			// all unlocked.
			DialogueLua.SetVariable("AllAchievementUnlocked", false);

			achievementUI.AchievementItemCollection.Clear ();

			List<string> keys;
			GDEDataManager.GetAllDataKeysBySchema(GDESchemaKeys.User_AchievementItem, out keys);

			// With no keys the method returns after clearing, leaving an empty collection and the
			// variable false.
			if (keys == null)
			{
				return;
			}

			for (int i = 0; i < keys.Count; i++)
			{
				var dataItem = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_AchievementItemData>(keys [i]);

				// Keys without data are logged and skipped, so the collection can hold fewer items
				// than there are keys.
				if(dataItem == null)
				{
					Debug.LogFormat("Data not exists. Check GDE key. : {0}", keys[i]);
					continue;
				}
				
				var newItem = achievementItemController.CreateAchievementItem ();
				achievementItemController.Initialize (newItem);

				newItem.GDEData = dataItem;
				achievementUI.AchievementItemCollection.Add (newItem);

				Debug.LogFormat("Achievement {0} isUnlocked : {1}", newItem.GDEData.name, newItem.GDEData.isUnlocked);
			}

			if(CheckAllAchievementUnlocked(achievementUI))
			{
				DialogueLua.SetVariable("AllAchievementUnlocked", true);
			}
		}

		/// <summary>
		/// Returns true when no item has isUnlocked false; an empty collection also yields true, so
		/// Load sets the variable to true when keys exist but none of them has data.
		/// </summary>
		private bool CheckAllAchievementUnlocked(AchievementUIViewModel achievementUI)
		{
			bool isAllUnlocked = true;
			for (int i = 0; i < achievementUI.AchievementItemCollection.Count; i++)
			{
				if(achievementUI.AchievementItemCollection[i].GDEData.isUnlocked == false)
				{
					isAllUnlocked = false;
					break;
				}
			}

			if(isAllUnlocked)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public override void RestoreAchievementItem(AchievementUIViewModel achievementUI)
		{
			base.RestoreAchievementItem (achievementUI);

			// One command object is reused for every unlock below, with only its name changed
			// between calls.
			UnlockWelraviaAchievementCommand cmd = new UnlockWelraviaAchievementCommand ();

			// Completing Quest_17 at least once unlocks all four chapter achievements, whatever
			// the current Chapter variable holds.
			if (DialogueLua.GetQuestField("Quest_17", "IsCompletedAtLeastOnce").AsBool == true) 
			{
				cmd.AchievementName = "ChapterTwo";
				UnlockWelraviaAchievement (achievementUI, cmd);

				cmd.AchievementName = "ChapterThree";
				UnlockWelraviaAchievement (achievementUI, cmd);

				cmd.AchievementName = "ChapterFour";
				UnlockWelraviaAchievement (achievementUI, cmd);

				cmd.AchievementName = "ChapterFive";
				UnlockWelraviaAchievement (achievementUI, cmd);

			}
			else
			{
				// Otherwise the Chapter value decides how many unlock: Chapter 3 unlocks
				// ChapterTwo, ChapterThree and ChapterFour, while Chapter 0 unlocks none.
				int tempChapter = DialogueLua.GetVariable("Chapter").AsInt;

				// Achievements need to be unlocked by chapter progress.
				if (tempChapter >= 1)
				{
					cmd.AchievementName = "ChapterTwo";
					UnlockWelraviaAchievement(achievementUI, cmd);

					if (tempChapter >= 2)
					{
						cmd.AchievementName = "ChapterThree";
						UnlockWelraviaAchievement(achievementUI, cmd);

						if (tempChapter >= 3)
						{
							cmd.AchievementName = "ChapterFour";
							UnlockWelraviaAchievement(achievementUI, cmd);

							if (tempChapter >= 4)
							{
								cmd.AchievementName = "ChapterFive";
								UnlockWelraviaAchievement(achievementUI, cmd);
							}
						}
					}
				}
			}
				
			// Any one of these checks unlocks BeginningOfStory; the last one tests the state of
			// entry 1 of Quest_1.
			if (DialogueLua.GetQuestField("Quest_1", "IsCompletedAtLeastOnce").AsBool == true
				|| DialogueLua.GetQuestField("Quest_1", "IsCompletedAtLeastOnce").AsBool == true
				|| QuestLog.GetQuestEntryState("Quest_1", 1) == QuestState.Success)
			{
				cmd.AchievementName = "BeginningOfStory";
				UnlockWelraviaAchievement (achievementUI, cmd);
			}

			// HiddenStories needs both Quest_28 and Quest_29, each either completed at least once
			// or currently in the Success state.
			if((DialogueLua.GetQuestField("Quest_28", "IsCompletedAtLeastOnce").AsBool == true
				|| QuestLog.GetQuestState("Quest_28") == QuestState.Success)
				&& (DialogueLua.GetQuestField("Quest_29", "IsCompletedAtLeastOnce").AsBool == true
				|| QuestLog.GetQuestState("Quest_29") == QuestState.Success))
			{
				cmd.AchievementName = "HiddenStories";
				UnlockWelraviaAchievement (achievementUI, cmd);
			}

			// SecretStory needs Quest_18 either completed at least once or in the Success state.
			if(DialogueLua.GetQuestField("Quest_18", "IsCompletedAtLeastOnce").AsBool == true 
				|| QuestLog.GetQuestState("Quest_18") == QuestState.Success)
			{
				
                    cmd.AchievementName = "SecretStory";
                    UnlockWelraviaAchievement (achievementUI, cmd);
				
			}
		}
    }
}
