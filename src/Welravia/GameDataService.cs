/*
 * Saves, loads and resets game progress in response to kernel commands. It keeps the Dialogue
 * System Lua state in a text file and keeps Game Data Editor records in step with it. Setup
 * subscribes to level-start and conversation-end events and turns them into save commands, so
 * autosave needs no caller. The all-data handlers only put events in order and publish narrower
 * commands, which land in the game-data and GDE handlers below. _lastSaveData is shared by save
 * and reset so that unchanged state is not written again, and the backup dictionary carries quest
 * flags from BackupPersistentQuestData to RestorePersistantQuestData across one reset.
 */
namespace Welravia
{
    using System;
    using System.Collections.Generic;
    using GameDataEditor;
    using PixelCrushers.DialogueSystem;
    using UniRx;
    using UnityEngine;
    using uFrame.Kernel;

    public class GameDataService : GameDataServiceBase
    {
        /// <summary>
        /// Read by both autosave filters and by OnApplicationQuit, so it must be injected before
        /// Setup's subscriptions fire.
        /// </summary>
        [uFrame.IOC.Inject("GameManager")]
        public GameManagerViewModel gameManager;

        /// <summary>
        /// Holds the last string that SaveGameDataCommandHandler wrote or skipped as unchanged. It
        /// is null after a reset, so the next save always writes.
        /// </summary>
        private string _lastSaveData;

        /// <summary>
        /// Two per-quest flags, copied out of Lua before a database reset and written back after
        /// it.
        /// </summary>
        private struct PersistentQuestData
        {
            public bool isEventUnlocked;
            public bool isCompletedAtLeastOnce;
        }
        
        /// <summary>
        /// Keyed by item name from the master database. It is cleared and refilled on each backup
        /// and read only during restore.
        /// </summary>
        private Dictionary<string, PersistentQuestData> _persistentQuestDataBackupDic = new Dictionary<string, PersistentQuestData>();
        
        public GameDataService()
        {
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            // Hooks the Dialogue System delegate so that the string later built by
            // PersistentDataManager.GetSaveData carries whatever DSTools.GetCustomSaveData
            // returns. It is set here so it is in place before any save.
            PersistentDataManager.GetCustomSaveData = DSTools.GetCustomSaveData;
        }
        
        protected override void OnDestroy()
        {
        }

        public override void Setup()
        {
            base.Setup();
            // Autosaves with the player position once a level has finished starting, unless
            // GameStatus is Event or JHTools.IsOnIAPQuestEvent() is true.
            this
            .OnEvent<LevelStartReadyEvent>()
            .Where(a => a.State == LevelStartReadyEventState.End)
            .Where(_ => !(gameManager.GameStatus == GameStatus.Event))
            .Where(_ => !JHTools.IsOnIAPQuestEvent())
            .Subscribe(_ =>
            {
                Publish(new SaveGameDataCommand { ShouldSavePlayerPosition = true });
            })
            .DisposeWith(this);

            // Runs a full save when a conversation ends. A Direction counts only when
            // JHTools.IsOnIAPQuestEvent() is false. A Quest counts if it is neither an ending nor
            // an experiment journal event, and either that check is false or the quest is
            // completed. Example: a quest conversation ends while the check is true and the quest
            // is not completed, so nothing is saved.
            this
            .OnEvent<ConversationEvent>()
            .Where(a => a.State == ConversationEventState.End)
            .Where(
                a => (a.EventType == EventType.Direction && !JHTools.IsOnIAPQuestEvent())
                     || (a.EventType == EventType.Quest 
                         && !a.EventInfo.QuestInfo.IsEndingEvent() 
                         && !a.EventInfo.QuestInfo.IsExperimentJournalEvent()
                         && (!JHTools.IsOnIAPQuestEvent() || JHTools.IsOnIAPQuestEvent() && a.EventInfo.QuestInfo.IsCompleted()))
            )
            .Subscribe(_ =>
            {
                Publish(new SaveAllDataCommand());
            })
            .DisposeWith(this);
        }
        
        public override void SaveAllDataCommandHandler(SaveAllDataCommand data)
        {
            Debug.Log("[SaveAllDataCommandHandler]");
            base.SaveAllDataCommandHandler(data);

            // Ready and Completed bracket the whole sequence so that listeners can treat it as one
            // operation.
            Publish(new SaveAllDataEvent { State = SaveAllDataEventState.Ready });
            Publish(new SaveGDEDataCommand());
            // Writes GDE data after SaveGDEDataCommand has been published, so the write follows
            // whatever that command's handler did.
            GDEDataManager.Save();

            // Dialogue state is saved last, and the player position is refreshed before it.
            Publish(new SaveGameDataCommand { ShouldSavePlayerPosition = true });
            Publish(new SaveAllDataEvent { State = SaveAllDataEventState.Completed });
        }

        public override void LoadAllDataCommandHandler(LoadAllDataCommand data)
        {
            Debug.Log("[LoadAllDataCommandHandler]");
            
            base.LoadAllDataCommandHandler(data);
            
            Publish(new LoadAllDataEvent { State = LoadAllDataEventState.Ready });
            
            // GDE data loads before dialogue data. LoadGameDataCommand lands in
            // LoadGameDataCommandHandler, which applies the save data and refreshes the last quest
            // and direction.
            Publish(new LoadGDEDataCommand());
            
            Publish(new LoadGameDataCommand());
            
            Publish(new LoadAllDataEvent { State = LoadAllDataEventState.Completed });
        }
        
        public override void ResetAllDataCommandHandler(ResetAllDataCommand data)
        {
            Debug.Log("[ResetAllDataCommandHandler]");
            
            base.ResetAllDataCommandHandler(data);
            
            Publish(new ResetAllDataEvent { State = ResetAllDataEventState.Ready });
            // UseSystemMessage is false so that only the all-data message below is shown.
            // SavePersistentData stays false, so quest flags are not kept on a full reset.
            Publish(new ResetGameDataCommand { UseSystemMessage = false });
            Publish(new ResetGDEDataCommand { DebugMode = data.DebugMode });
            
            // Persists the GDE values after ResetGDEDataCommand has reset them.
            GDEDataManager.Save();

            Publish(new ResetAllDataEvent { State = ResetAllDataEventState.Completed });
            Publish(new ShowSystemMessageCommand { Message = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_SystemMessage_AllDataResetDone) });
        }

        public override void SaveGameDataCommandHandler(SaveGameDataCommand data)
        {
            base.SaveGameDataCommandHandler(data);
            
            Debug.Log("[SaveGameDataCommandHandler]");
            Debug.Log("UseSystemMessage : " + data.UseSystemMessage);
            
            Publish(new SaveGameDataEvent { State = SaveGameDataEventState.Ready });
            
            // The position is written into Lua variables before GetSaveData so that the saved
            // string contains it. OnApplicationQuit leaves this flag false and keeps the previous
            // position.
            if (data.ShouldSavePlayerPosition)
            {
                SavePlayerPosition();
            }

            {
                string curData = PersistentDataManager.GetSaveData();
                // Skips the file write when nothing changed. Example: two saves in a row with no
                // dialogue change write the file once. After a reset _lastSaveData is null, so
                // String.Equals returns false and the next save writes.
                if (!String.Equals(_lastSaveData, curData))
                {
                    MMTools.SaveTextToFile("/Resources/Data/", "SaveData.txt", curData);
                }

                // Updated even when the write is skipped, because the two values are equal then
                // anyway.
                _lastSaveData = curData;
            }
            
            Publish(new SaveGameDataEvent { State = SaveGameDataEventState.Completed });
        }
        
        public override void LoadGameDataCommandHandler(LoadGameDataCommand data)
        {
            base.LoadGameDataCommandHandler(data);
            
            Debug.Log("[LoadGameDataCommandHandler]");

            LoadGameData();
        }
        
        public override void ResetGameDataCommandHandler(ResetGameDataCommand data)
        {
            base.ResetGameDataCommandHandler(data);
            
            Debug.Log("[ResetGameDataCommandHandler]");
            Debug.LogFormat("UseSystemMessage : {0}, SavePersistentData : {1}", data.UseSystemMessage, data.SavePersistentData);
            
            // The backup must happen before ResetDatabase, which replaces the Lua quest fields
            // that the backup reads.
            if (data.SavePersistentData)
            {
                BackupPersistentQuestData();
            }

            DialogueManager.ResetDatabase(DatabaseResetOptions.KeepAllLoaded);
            // Empties the save file, and the next line forgets the last string, so the next save
            // writes whatever state follows the reset.
            MMTools.SaveTextToFile("/Resources/Data/", "SaveData.txt", String.Empty);

            _lastSaveData = null;
            
            // Applies the reset state and, when asked, puts the backed-up quest flags back on top
            // of it.
            LoadGameData(data.SavePersistentData);
            
            if (data.UseSystemMessage)
            {
                Publish(new ShowSystemMessageCommand { Message = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_SystemMessage_EpisodeResetDone) });
            }
        }
        
        /// <summary>
        /// Shared by load and reset. DSTools.ApplySaveData runs first because
        /// ReloadEventDataInMemory reads Lua variables. Quest flags are restored after both steps
        /// so that applied data does not overwrite them.
        /// </summary>
        private void LoadGameData(bool savePersistentData = false)
        {
            Publish(new LoadGameDataEvent { State = LoadGameDataEventState.Ready });
            
            DSTools.ApplySaveData();

            ReloadEventDataInMemory();

            if (savePersistentData)
            {
                RestorePersistantQuestData();
            }

            Publish(new LoadGameDataEvent { State = LoadGameDataEventState.Completed });
        }

        public override void ResetGDEDataCommandHandler(ResetGDEDataCommand data)
        {
            base.ResetGDEDataCommandHandler(data);
            
            Debug.Log("[ResetGDEDataCommandHandler]");
            
            ResetGDEDataToDefault(data.DebugMode);
        }
        
        /// <summary>
        /// Reads the last saved quest and direction names from Lua. It publishes a refresh for each
        /// one that IsNullOrEmptyOrNil does not reject, so either, both or neither may be
        /// refreshed.
        /// </summary>
        private void ReloadEventDataInMemory()
        {
            string lastSavedQuestFullName = DialogueLua.GetVariable("LastSavedQuestFullName").AsString;
            string lastSavedDirectionFullName = DialogueLua.GetVariable("LastSavedDirectionFullName").AsString;
            
            Debug.Log("LastSavedQuestFullName : " + lastSavedQuestFullName);
            Debug.Log("LastSavedDirectionFullName : " + lastSavedDirectionFullName);

            
            if (!lastSavedQuestFullName.IsNullOrEmptyOrNil())
            {
                Publish(new RefreshQuestCommand { Argument = new EventDetailInfo(lastSavedQuestFullName) });
            }

            if (!lastSavedDirectionFullName.IsNullOrEmptyOrNil())
            {
                Publish(new RefreshDirectionCommand { Argument = new EventDetailInfo(lastSavedDirectionFullName) });
            }
        }
        
        private void ResetGDEDataToDefault(bool debugMode)
        {
            Debug.Log("[ResetGDEDataToDefault]");
            
            // Resets the single Game_SaveData record; the caller saves GDE data afterwards.
            var gdeData = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_SaveDataData>(GDEItemKeys.Game_SaveData_SaveData);
            gdeData.ResetAll();
        }
        
        /// <summary>
        /// Stores the current scene name and the player's IsoObject position in Lua so that the
        /// next GetSaveData captures them.
        /// </summary>
        private void SavePlayerPosition()
        {
            Debug.Log("[SavePlayerPosition]");
            DialogueLua.SetVariable("LastSavedSceneName", DialogueLua.GetVariable("CurSceneName").AsString);
            DialogueLua.SetVariable("LastSavedPlayerPosition", MMTools.Player.IsoObject.Position);
        }

        /// <summary>
        /// Reads both flags for every item in the master database. Item names must be unique,
        /// because Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void BackupPersistentQuestData()
        {
            Debug.Log("BackupPersistentQuestData");

            var items = DialogueManager.MasterDatabase.items;
            _persistentQuestDataBackupDic.Clear();
                    
            for (int i = 0; i < items.Count; i++)
            {
                Debug.LogFormat("{0} : {1}", i, items[i].Name);

                string itemName = items[i].Name;
                var data = new PersistentQuestData();
                data.isCompletedAtLeastOnce = DialogueLua.GetQuestField(itemName, "IsCompletedAtLeastOnce").AsBool;
                data.isEventUnlocked = DialogueLua.GetQuestField(itemName, "IsEventUnlocked").AsBool;
                _persistentQuestDataBackupDic.Add(itemName, data);
            }       
        }

        /// <summary>
        /// Writes the backed-up flags back for every current item. Each name must have been present
        /// at backup time, or the dictionary indexer throws KeyNotFoundException.
        /// </summary>
        private void RestorePersistantQuestData()
        {
            Debug.Log("RestorePersistantQuestData");

            var items = DialogueManager.MasterDatabase.items;
                    
            for (int i = 0; i < items.Count; i++)
            {
                Debug.LogFormat("{0} : {1}", i, items[i].Name);

                string itemName = items[i].Name;
                DialogueLua.SetQuestField(itemName, "IsCompletedAtLeastOnce", _persistentQuestDataBackupDic[itemName].isCompletedAtLeastOnce);
                DialogueLua.SetQuestField(itemName, "IsEventUnlocked", _persistentQuestDataBackupDic[itemName].isEventUnlocked);
            }  
        }
        
        private void OnApplicationPause(bool value)
        {
            Debug.Log("OnApplicationPause : " + value);
        }

        /// <summary>
        /// Saves on quit only in Normal status and only when JHTools.IsOnIAPQuestEvent() is false.
        /// This save does not refresh the player position.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (!JHTools.IsOnIAPQuestEvent() && gameManager.GameStatus == GameStatus.Normal)
            {
                Debug.Log("OnApplicationQuit");
                Publish(new SaveGameDataCommand());
            }
        }
    }
}
