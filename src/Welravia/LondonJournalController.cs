/*
 * Builds and maintains the London journal view model from Game Data Editor records and Dialogue
 * System quest state. Load, which InitializeLondonJournal also runs, rebuilds ItemCollection from
 * every User_LondonJournalItem record, groups record indices by chapter number and selects the
 * last unlocked item. UnlockLondonJournalItem finds one item by name from the second
 * underscore-separated part of a key, marks it unlocked and publishes notice and achievement
 * commands, including a category achievement once every item in that category is unlocked.
 * RestoreLondonJournalItem publishes an UnlockLondonJournalItemCommand for each LondonJournalItem
 * key found in the entry journal fields of quests completed at least once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;
using System.Linq;
using PixelCrushers.DialogueSystem;

namespace Welravia
{
		public class LondonJournalController : LondonJournalControllerBase
		{

			/// <summary>
			/// Injected by uFrame and used in Load to create and initialize one item view model per
			/// record.
			/// </summary>
			[uFrame.IOC.Inject]
			public LondonJournalItemController londonJournalItemController;

			public override void InitializeLondonJournal(LondonJournalViewModel viewModel)
			{
				base.InitializeLondonJournal(viewModel);
                // Load runs right after base initialization, so the journal is filled as soon as
                // the view model is set up.
                Load(viewModel);
			}

			public override void Load(LondonJournalViewModel londonJournal)
			{
				base.Load(londonJournal);
                // Clearing first lets Load run again without duplicating items.
                londonJournal.ItemCollection.Clear();

                // Stays 0 when no record is unlocked; otherwise it ends as the index of the last
                // unlocked record in key order.
                int selectedItemIndex = 0;

                londonJournal.ItemIndexByChapter = new List<List<int>>();

                List<string> allLondonJournalKeys;
                GameDataEditor.GDEDataManager.GetAllDataKeysBySchema(GameDataEditor.GDESchemaKeys.User_LondonJournalItem, out allLondonJournalKeys);
                for (int i = 0; i < allLondonJournalKeys.Count; i++)
                {
                    GameDataEditor.GDEUser_LondonJournalItemData londonJournalItemGDEData = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEUser_LondonJournalItemData>(allLondonJournalKeys[i]);
                    // A missing record ends Load at once: items added so far remain, and
                    // SelectedItem is not assigned on this call.
                    if (londonJournalItemGDEData == null)
                    {
                        return;
                    }

                    // Only one list is appended per record, so chapter numbers must appear without
                    // gaps starting at 0. For example, records in chapters 0, 0, 1 give
                    // [[0,1],[2]].
                    if (londonJournal.ItemIndexByChapter.ElementAtOrDefault<List<int>>(londonJournalItemGDEData.chapterNumber) == null)
                        londonJournal.ItemIndexByChapter.Add(new List<int>());

                    // The IndexOf guard keeps each record index listed once per chapter.
                    if (londonJournal.ItemIndexByChapter[londonJournalItemGDEData.chapterNumber].IndexOf(i) == -1)
                        londonJournal.ItemIndexByChapter[londonJournalItemGDEData.chapterNumber].Add(i);

                    LondonJournalItemViewModel londonJournalItem = londonJournalItemController.CreateLondonJournalItem();
                    londonJournalItemController.Initialize(londonJournalItem);
                    londonJournalItem.GDEData = londonJournalItemGDEData;

                    londonJournal.ItemCollection.Add(londonJournalItem);

                    // Example: unlocked flags false, true, false, true give 3, while all false
                    // leaves 0.
                    selectedItemIndex = londonJournalItem.GDEData.isUnlocked ? i : selectedItemIndex;

                    Debug.LogFormat("LondonJournalItem : {0}, IsUnlocked : {1}", londonJournalItem.GDEData.name, londonJournalItem.GDEData.isUnlocked);
                }

                londonJournal.SelectedItem = selectedItemIndex;
			}
            
            public override void UnlockLondonJournalItem(LondonJournalViewModel londonJournal, UnlockLondonJournalItemCommand cmd)
            {
                base.UnlockLondonJournalItem(londonJournal, cmd);
                Debug.Log("[Unlock Item]");

                // Only part [1] of the underscore-split key is compared with item names, so
                // 'LondonJournalItem_Bridge' matches the item named 'Bridge'. A key with no
                // underscore gives index -1 and just a warning.
                string[] keyParts = cmd.ItemGDEKey.Split('_');
                int index = keyParts.Length > 1 ? londonJournal.ItemCollection.ToList().FindIndex(a => string.Equals(keyParts[1], a.GDEData.name)) : -1;
                if (index == -1)
                {
                    Debug.LogWarningFormat("London journal item not found for key : {0}", cmd.ItemGDEKey);
                    return;
                }
                // The flag is set on the item's GDE data object, and the item then becomes the
                // selected one.
                londonJournal.ItemCollection[index].GDEData.isUnlocked = true;

                Debug.LogFormat("Unlocked Item Name : {0}, Index : {1}", londonJournal.ItemCollection[index].GDEData.name, index);
                londonJournal.SelectedItem = index;
                Publish(new ShowJournalUINewNoticeCommand());

                // AboutLondon is published on every successful match, including a repeat unlock of
                // an item that is already unlocked.
                Publish(new UnlockWelraviaAchievementCommand() { AchievementName = "AboutLondon" });

                bool isAllItemUnlocked = true;
                //check achieve
                string achievementCategory = string.Empty;
                // Items with an empty category skip the check. Otherwise every item sharing the
                // category, the new one included, must be unlocked before the category name itself
                // is published as the achievement name.
                if (!string.IsNullOrEmpty(londonJournal.ItemCollection[index].GDEData.achievementCategory))
                {
                    achievementCategory = londonJournal.ItemCollection[index].GDEData.achievementCategory;
                    IEnumerable<LondonJournalItemViewModel> relatedLondonJournalItem = londonJournal.ItemCollection.Where(item => item.GDEData.achievementCategory.Equals(achievementCategory));
                    // Count() and ElementAt(i) re-run the Where filter on each call, and the loop
                    // stops at the first locked item.
                    for (int i = 0; i < relatedLondonJournalItem.Count(); i++)
                    {
                        Debug.LogFormat("related london item name : {0}, IsUnlocked : {1}", relatedLondonJournalItem.ElementAt(i).GDEData.name, relatedLondonJournalItem.ElementAt(i).GDEData.isUnlocked);
                        if (!relatedLondonJournalItem.ElementAt(i).GDEData.isUnlocked)
                        {
                            isAllItemUnlocked = false;
                            break;
                        }
                    }

                    if (isAllItemUnlocked)
                    {
                        Publish(new UnlockWelraviaAchievementCommand() { AchievementName = achievementCategory });
                    }
                }


            }

            /// <summary>
            /// Walks every item in the Dialogue System master database and reads quest fields and
            /// states by each item's name.
            /// </summary>
            public override void RestoreLondonJournalItem(LondonJournalViewModel londonJournal)
            {
                base.RestoreLondonJournalItem(londonJournal);

                List<PixelCrushers.DialogueSystem.Item> questList = PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.items;
                for (int i = 0; i < questList.Count; i++)
                {
                    Debug.LogFormat("{0}, isCompletedAtLeastOnce : {1}, QuestState : {2}",
                        questList[i],
                        DialogueLua.GetQuestField(questList[i].Name, "IsCompletedAtLeastOnce").AsBool,
                        QuestLog.GetQuestState(questList[i].Name));

                    // Only quests with IsCompletedAtLeastOnce true and a state other than
                    // Unassigned are replayed.
                    if (DialogueLua.GetQuestField(questList[i].Name, "IsCompletedAtLeastOnce").AsBool && QuestLog.GetQuestState(questList[i].Name) != QuestState.Unassigned)
                    {
                        // stone = 퀘스트 엔트리 칸
                        int stoneCount = QuestLog.GetQuestEntryCount(questList[i].Name);

                        // Entries are numbered from 1, so j runs up to and including the entry
                        // count and reads fields such as Entry_1_Journal.
                        for (int j = 1; j <= stoneCount; j++)
                        {
                            string journalFieldString = DialogueLua.GetQuestField(questList[i].Name, "Entry_" + j + "_Journal").AsString;

                            Debug.LogFormat("Quest {0} Journal Field : {1}", questList[i], journalFieldString);
                            // Fields that are empty, nil or lack the LondonJournalItem marker are
                            // skipped.
                            if (MMTools.IsNullOrEmptyOrNil(journalFieldString) || !journalFieldString.Contains("LondonJournalItem"))
                            {
                                continue;
                            }

                            // One journal field may hold several comma-separated keys. Each part
                            // that contains the marker is published as its own unlock command, and
                            // the other parts are ignored.
                            string[] seperatedGDEKeyArray = journalFieldString.Split(',');
                            bool publishedWelraviaAchievementCommand = false;

                            for (int k = 0; k < seperatedGDEKeyArray.Length; k++)
                            {
                                Debug.Log("GDEKey : " + seperatedGDEKeyArray[k]);
                                if (seperatedGDEKeyArray[k].Contains("LondonJournalItem"))
                                {
                                    UnlockLondonJournalItemCommand unlockLondonJournalItemCommand = new UnlockLondonJournalItemCommand();
                                    unlockLondonJournalItemCommand.ItemGDEKey = seperatedGDEKeyArray[k];
                                    Publish(unlockLondonJournalItemCommand);
                                    publishedWelraviaAchievementCommand = true;
                                }
                            }

                            // AboutLondon is published once more for each entry that produced at
                            // least one unlock command.
                            if (publishedWelraviaAchievementCommand)
                            {
                                Publish(new UnlockWelraviaAchievementCommand() { AchievementName = "AboutLondon" });
                            }
                        }
                    }
                }
            }

            #region BASE_METHODS

		    #endregion
		}
}
