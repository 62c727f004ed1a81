/*
 * Builds the quest journal from Game Data Editor info records and keeps it in step with Dialogue
 * System quest state. Load, run from InitializeQuestJournal, turns each User_QuestJournalItemInfo
 * record into an info view model, opening a new journal item whenever the quest name differs from
 * the previous record's. It also decides whether each info is its quest's essential clue.
 * SetQuestJournalItemSaveData and Reload then apply quest state: item unlock by quest activity,
 * info unlock by entry success, and verified flags from a comma-separated Lua field indexed by
 * OrderNum. UnlockQuestJournalItemInfo unlocks a single info by title and publishes notice and
 * message commands.
 */
using System;
using System.Collections.Generic;
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;
using System.Linq;
using PixelCrushers.DialogueSystem;
using System.Text;
using GameDataEditor;

namespace Welravia
{
		public class QuestJournalController : QuestJournalControllerBase
		{

			/// <summary>
			/// Injected by uFrame and used in Load to create and initialize one journal item per
			/// quest group.
			/// </summary>
			[uFrame.IOC.Inject]
			public QuestJournalItemController questJournalItemController;

			/// <summary>
			/// Used in Load to create each info view model before its record is read.
			/// </summary>
			[uFrame.IOC.Inject]
			public QuestJournalItemInfoController questJournalItemInfoController;


			/// <summary>
			/// Reused buffer for building Entry_N_Journal field names. It is created in
			/// InitializeQuestJournal, so Load depends on that having run.
			/// </summary>
			private StringBuilder _sb;

            
					
			public override void InitializeQuestJournal(QuestJournalViewModel questJournal)
			{
				base.InitializeQuestJournal(questJournal);
				// The buffer must exist before Load below uses it.
				_sb = new StringBuilder();
				Load(questJournal);
            }
					
			public override void Load(QuestJournalViewModel questJournal)
			{
				base.Load(questJournal);

				Debug.Log("[Load]");
				
				// itemNum counts the journal items created so far and becomes each new item's
				// ItemNum. itemString holds the previous record's quest name.
				int itemNum = 0;
				string itemString = string.Empty;

				List<string> allInfoKeys;
				GameDataEditor.GDEDataManager.GetAllDataKeysBySchema(GameDataEditor.GDESchemaKeys.User_QuestJournalItemInfo, out allInfoKeys);
				for (int i = 0; i < allInfoKeys.Count; i++)
				{
					QuestJournalItemInfoViewModel questJournalInfo = questJournalItemInfoController.CreateQuestJournalItemInfo();
					questJournalItemInfoController.InitializeQuestJournalItemInfo(questJournalInfo);

					GameDataEditor.GDEUser_QuestJournalItemInfoData gdeQuestJournalItemInfoData = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEUser_QuestJournalItemInfoData>(allInfoKeys[i]);
					// A missing record ends Load before UnlockedItemNumDict is created at the end.
					if (gdeQuestJournalItemInfoData == null)
					{
						return;
					}

					QuestJournalItemViewModel questJournalItem;
					//새로운 아이템이 나오면 QuestJournalItemInfo 칸을 생성
					if (!itemString.Equals(gdeQuestJournalItemInfoData.questName))
					{
						// Grouping follows consecutive runs in key order. Quest names A, A, B, A
						// create items A(0), B(1) and A(2), and the last A's info joins item 0,
						// because FindIndex below returns the first match.
						questJournalItem = questJournalItemController.CreateQuestJournalItem();
						questJournalItemController.Initialize(questJournalItem);
						questJournalItem.ItemNum = itemNum;
						questJournalItem.QuestName = gdeQuestJournalItemInfoData.questName;

						// The item starts with an empty info list before infos are attached.
						questJournalItem.InfoCollection.Clear();
						questJournal.ItemCollection.Add(questJournalItem);
						itemNum += 1;
						itemString = gdeQuestJournalItemInfoData.questName;
					}
           
					//해당 GDE -> InfoViewModel로 변환
					questJournalInfo.OrderNum = gdeQuestJournalItemInfoData.orderNum;
					questJournalInfo.StoneNum = gdeQuestJournalItemInfoData.stoneNum;
					questJournalInfo.QuestName = gdeQuestJournalItemInfoData.questName;
					questJournalInfo.Title = gdeQuestJournalItemInfoData.title;
					questJournalInfo.LocalizedTitleGDEKey = gdeQuestJournalItemInfoData.localizedTitle;
					questJournalInfo.LocalizedDescriptionGDEKey = gdeQuestJournalItemInfoData.localizedDescription;
					questJournalInfo.SpriteGDEKey = gdeQuestJournalItemInfoData.spriteKey;

					int essentialStoneNum = 0;

					try
					{
						//퀘스트의 로드할 필수 단서 넘버를 가져온다
						essentialStoneNum = DialogueLua.GetQuestField(gdeQuestJournalItemInfoData.questName, "EssentialStoneNum").AsInt;

						if (essentialStoneNum > 0)
						{
							//로드된 필수 넘버의 단서명과 정보아이템에서 로드한 단서명이 같으면 isEssential 값을 true 아니면 false
							_sb.Clear().Append("Entry_").Append(essentialStoneNum).Append("_Journal");
							// For example, EssentialStoneNum 3 reads Entry_3_Journal. A value such
							// as 'X_Letter' marks the info titled 'Letter' as essential, since
							// only the part after the first underscore is compared.
							string essentialStoneString = DialogueLua.GetQuestField(gdeQuestJournalItemInfoData.questName, _sb.ToString()).AsString;
							if (!string.IsNullOrEmpty(essentialStoneString))
							{
								// A value with no underscore throws here and is caught below,
								// leaving the info non-essential.
								questJournalInfo.IsEssential = string.Equals(essentialStoneString.Split('_')[1], gdeQuestJournalItemInfoData.title) ? true : false;
							}
							else
							{
								//퀘스트 작가가 가끔 실수하는데 그때 발생하는 에러
								Debug.LogWarning("There is no EssentialStone in " + gdeQuestJournalItemInfoData.questName);
							}

						}
						else
						{
							questJournalInfo.IsEssential = false;
						}
					}
					catch (Exception)
					{
						// Any failure in the Lua reads or key parsing leaves the info
						// non-essential instead of stopping Load.
						questJournalInfo.IsEssential = false;
					}



					//QuestJournalItemViewModel에 InfoVIewModel을 추가
					try
					{
						// A match always exists here: either this quest name started a new item
						// above, or it equals the previous record's name, whose item was created
						// earlier.
						int matchedItemIndex = questJournal.ItemCollection.ToList().FindIndex(a => string.Equals(a.QuestName, gdeQuestJournalItemInfoData.questName));
						questJournal.ItemCollection[matchedItemIndex].InfoCollection.Add(questJournalInfo);
					}
					catch (ArgumentNullException)
					{
						Debug.LogError("Can't find match QuestJournalItem data. : " + gdeQuestJournalItemInfoData.questName);
						continue;
					}
				}

				// Created last and fresh on each Load, discarding earlier unlock records.
				// SetQuestJournalItemSaveData and UnlockQuestJournalItemInfo add to it, so they
				// need a finished Load.
				questJournal.UnlockedItemNumDict = new SortedDictionary<int, int>();
			}
            
            public override void SetQuestJournalItemSaveData(QuestJournalViewModel questJournal)
            {
                base.SetQuestJournalItemSaveData(questJournal);
                Debug.Log("-----------SetQuestJournalItemSaveData--------------");

                // Rebuilt on each call, so the dictionary reflects only the current quest states.
                questJournal.UnlockedItemNumDict.Clear();

                for (int i = 0; i < questJournal.ItemCollection.Count; i++)
                {
                    string questName = questJournal.ItemCollection[i].QuestName;
                    int questGameOrder;
                    //start or end
                    if (QuestLog.IsQuestActive(questName) || QuestLog.IsQuestSuccessful(questName))
                    {
                        //unlocked
                        questGameOrder = DialogueLua.GetQuestField(questName, "QuestGameOrder").AsInt;
                        questJournal.ItemCollection[i].IsUnlocked = true;
                        // QuestGameOrder must be unique among unlocked quests, since Add rejects a
                        // duplicate key. The SortedDictionary iterates by order, so orders 5 and 2
                        // come out as 2 then 5.
                        questJournal.UnlockedItemNumDict.Add(questGameOrder, questJournal.ItemCollection[i].ItemNum);
                    }
                    else
                    {
                        //locked
                        questJournal.ItemCollection[i].IsUnlocked = false;
                    }

                    //set verified field bool list 
                    string isVerifiedFieldString;
                    isVerifiedFieldString = DialogueLua.GetQuestField(questName, "QuestJournalInfoItemVerifiedList").AsString;
                    // An empty verified field only logs a warning and leaves this item's infos
                    // unchanged.
                    if (string.IsNullOrEmpty(isVerifiedFieldString))
                    {
                        Debug.LogWarningFormat("Wrong with field 'QuestJournalItemUnlockedList' in {0}. Check it plz.", questName);
                    }
                    else
                    {
                        //string to bool list
                        List<bool> isVerifiedList = MMTools.StringToListBoolean(isVerifiedFieldString, ',');

                        Debug.LogFormat("------------{0} isVerified List : {1}------------", questName, isVerifiedFieldString);

                        //apply from string
                        for (int j = 0; j < questJournal.ItemCollection[i].InfoCollection.Count; j++)
                        {
                            QuestJournalItemInfoViewModel infoViewModel = questJournal.ItemCollection[i].InfoCollection[j];
                            Debug.LogFormat("----------------{0}----------------", infoViewModel.Title);

                            // An info is unlocked when the quest entry numbered by its StoneNum
                            // has succeeded.
                            infoViewModel.IsUnlocked = GetQuestJournalItemInfoIsUnlocked(infoViewModel.QuestName, infoViewModel.StoneNum);
                            // The verified list is indexed by OrderNum, so it needs more entries
                            // than the highest order. For example, three comma-separated values
                            // cover orders 0 to 2.
                            infoViewModel.IsVerified = isVerifiedList[infoViewModel.OrderNum];
                            Debug.LogFormat("IsVerified : {0}", infoViewModel.IsVerified);
                        }

                    }

                }

                // The current game order comes from the quest named by the LastSavedQuestMainName
                // variable.
                questJournal.CurrentQuestGameOrder = DialogueLua.GetQuestField(DialogueLua.GetVariable("LastSavedQuestMainName").AsString, "QuestGameOrder").AsInt;
            }

            /// <summary>
            /// Refreshes unlock and verified flags for each record without rebuilding the
            /// collections. It uses orderNum as a position in InfoCollection, so a quest's infos
            /// must have been added by Load in orderNum order starting at 0.
            /// </summary>
            public override void Reload(QuestJournalViewModel questJournal)
            {
                base.Reload(questJournal);
                Debug.Log("[Reload]");
                List<string> allInfoKeys;
                GameDataEditor.GDEDataManager.GetAllDataKeysBySchema(GameDataEditor.GDESchemaKeys.User_QuestJournalItemInfo, out allInfoKeys);
                for (int i = 0; i < allInfoKeys.Count; i++)
                {
                    //get gde data
                    GameDataEditor.GDEUser_QuestJournalItemInfoData gdeQuestJournalItemData = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEUser_QuestJournalItemInfoData>(allInfoKeys[i]);

                    //get quest field data
                    string isVerifiedFieldString = DialogueLua.GetQuestField(gdeQuestJournalItemData.questName, "QuestJournalInfoItemVerifiedList").AsString;

                    if (string.IsNullOrEmpty(isVerifiedFieldString))
                    {
                        Debug.LogWarningFormat("Wrong with field 'QuestJournalItemUnlockedList' in {0}. Check it plz.", gdeQuestJournalItemData.questName);
                    }
                    else
                    {
                        List<bool> isVerifiedList = MMTools.StringToListBoolean(isVerifiedFieldString, ',');

                        //apply from string
                        try
                        {
                            int matchedItemIndex = questJournal.ItemCollection.AsEnumerable().ToList().FindIndex(a => string.Equals(a.QuestName, gdeQuestJournalItemData.questName));

                            QuestJournalItemInfoViewModel infoViewModel = questJournal.ItemCollection[matchedItemIndex].InfoCollection[gdeQuestJournalItemData.orderNum];

                            infoViewModel.IsUnlocked = GetQuestJournalItemInfoIsUnlocked(infoViewModel.QuestName, infoViewModel.StoneNum);
                            infoViewModel.IsVerified = isVerifiedList[infoViewModel.OrderNum];

                        }
                        catch (ArgumentNullException)
                        {
                            Debug.LogError("Can't find match QuestJournalItem.");
                            continue;
                        }
                    }
                }
            }
            
            public override void UnlockQuestJournalItemInfo(QuestJournalViewModel questJournal, UnlockQuestJournalItemInfoCommand cmd)
            {
                base.UnlockQuestJournalItemInfo(questJournal, cmd);
                Debug.Log("[Unlock QuestItemInfo]");

                // The part after the first underscore is the title. For example, 'Info_Letter'
                // selects the first info titled 'Letter' across all items.
                string title = cmd.ItemInfoGDEKey.Split('_')[1];

                QuestJournalItemInfoViewModel questJournalItemInfo = questJournal.ItemCollection.SelectMany(a => a.InfoCollection)
                    .FirstOrDefault(info => string.Equals(info.Title, title));

                // The item is looked up by the info's quest name, so the Equals check below holds
                // whenever both lookups find something.
                QuestJournalItemViewModel matchedJournalItem = questJournal.ItemCollection.FirstOrDefault(a => string.Equals(a.QuestName, questJournalItemInfo.QuestName));
                if (string.Equals(matchedJournalItem.QuestName, questJournalItemInfo.QuestName))
                {
                    matchedJournalItem.IsUnlocked = true;
                    questJournalItemInfo.IsUnlocked = true;
                    int questGameOrder = DialogueLua.GetQuestField(questJournalItemInfo.QuestName, "QuestGameOrder").AsInt;
                    
                    try
                    {
                        // Unlocking a quest already recorded keeps its first entry instead of
                        // failing.
                        questJournal.UnlockedItemNumDict.Add(questGameOrder, matchedJournalItem.ItemNum);
                    }
                    catch (ArgumentException)
                    {
                        Debug.Log("key already in dictionary.");
                        //이미 딕셔너리 키에 포함되어 있음
                    }
                    
                    Debug.LogFormat("Unlock Quest item title : {0}, IsUnlocked : {1}", questJournalItemInfo.Title, questJournalItemInfo.IsUnlocked);
                    // Refreshed here as in SetQuestJournalItemSaveData, from the quest named by
                    // LastSavedQuestMainName.
                    questJournal.CurrentQuestGameOrder = DialogueLua.GetQuestField(DialogueLua.GetVariable("LastSavedQuestMainName").AsString, "QuestGameOrder").AsInt;
                }

                Publish(new ShowJournalUINewNoticeCommand() { });
                // The message text is the info's localized title fetched through ResourceManager.
                Publish(new EnqueueGameMessageCommand()
                {
                    MessageInfo = new GameMessageInfo()
                    {
                        MessageType = GameMessageType.QuestJournal,
                        Message = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(questJournalItemInfo.LocalizedTitleGDEKey)
                    }
                });
            }

            public override void Save(QuestJournalViewModel questJournal)
            {
                base.Save(questJournal);

                Debug.Log("[Save]");
                List<string> allInfoKeys;
                if (!GameDataEditor.GDEDataManager.GetAllDataKeysBySchema(GameDataEditor.GDESchemaKeys.User_QuestJournalItemInfo, out allInfoKeys))
                {
                    return;
                }

                for (int i = 0; i < allInfoKeys.Count; i++)
                {
                    GameDataEditor.GDEUser_QuestJournalItemInfoData gdeQuestJournalItemData = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEUser_QuestJournalItemInfoData>(allInfoKeys[i]);
                }
            }

            /// <summary>
            /// Returns true only when the quest entry numbered stoneNum is in the Success state.
            /// Active, Failure, Abandoned, Unassigned and any other state give false.
            /// </summary>
            private bool GetQuestJournalItemInfoIsUnlocked(string questName, int stoneNum)
            {
                QuestState state = QuestLog.GetQuestEntryState(questName, stoneNum);
                Debug.LogFormat("{0} Entry {1} State : {2}", questName, stoneNum, state.ToString());
                switch (state)
                {
                    case QuestState.Success:
                        return true;
                    case QuestState.Active:
                        break;
                    case QuestState.Failure:
                        break;
                    case QuestState.Abandoned:
                        break;
                    case QuestState.Unassigned:
                        break;
                    default:
                        break;
                }

                return false;
            }

            #region BASE_METHODS

		    #endregion
		}
}
