/*
 * Moves game progress between the device and a cloud key-value store through
 * NPBinding.CloudServices. Backup writes summary values, the two product lists, the save file text
 * and serialized GDE data under the KEY_ constants, then calls ExecuteSynchronise with
 * SyncMode.Backup. Synchronise records the mode, clears SyncResult and starts the platform sync.
 * Restore reads the product, save-file and GDE keys back, merges the product lists into
 * EncryptedStorage, writes over local data, then publishes events so the game reloads. Delete
 * removes all ten keys and syncs with SyncMode.None, and an external-change handler rewrites the
 * cloud product lists as their union with the local lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using uFrame.MVVM.ViewModels;
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.Serialization;
using uFrame.Attributes;
using CodeStage.AntiCheat.ObscuredTypes;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using VoxelBusters.NativePlugins;


namespace Welravia
{
#pragma warning disable 67
    public class CloudServiceUIController : CloudServiceUIControllerBase
    {
        /// <summary>
        /// Summary values written by BackupToCloud; RestoreFromCloud below does not read them back,
        /// and DeleteInCloud removes them.
        /// </summary>
        public const string KEY_SAVE_TIME = "Key_SaveTime";
        public const string KEY_GAME_VERSION = "Key_GameVersion"; 
        public const string KEY_CHAPTER = "Key_Chapter"; 
        public const string KEY_PLAYING_TIME = "Key_PlayingTime";
        public const string KEY_LAST_SAVED_QUEST_MAIN_NAME = "Key_LastSavedQuestMainName"; 
        public const string KEY_ENDING_COUNT = "Key_EndingCount"; 
        
        /// <summary>
        /// Keys for '/'-separated product lists. These are merged through Union rather than
        /// overwritten: on backup, on an external change, and through EncryptedStorage's merge
        /// calls on restore.
        /// </summary>
        public const string KEY_PURCHASED_PRODUCT = "Key_PurchasedProduct";
        public const string KEY_REWARDED_PRODUCT = "Key_RewardedProduct";
        /// <summary>
        /// KEY_GAME_DATA holds the raw text of SaveData.txt and KEY_GDE_DATA the MiniJson form of
        /// GDEDataManager.ModifiedData; both are written over local data on restore.
        /// </summary>
        public const string KEY_GAME_DATA = "Key_GameData"; 
        public const string KEY_GDE_DATA = "Key_GDEData";

        public override void InitializeCloudServiceUI(CloudServiceUIViewModel viewModel)
        {
            base.InitializeCloudServiceUI (viewModel);
            
            // Hooks the static cloud-store event, so OnDataCollided runs whenever the store
            // reports an external change.
            CloudServices.KeyValueStoreDidChangeExternallyEvent += OnDataCollided;
        }

        /// <summary>
        /// Receives the change reason and the changed keys. Only a QUOTA_VIOLATION reason shows a
        /// popup, but every reason then goes through the key loop, which acts on just the two
        /// product-list keys and ignores all others.
        /// </summary>
        void OnDataCollided(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys)
        {
            Debug.Log("OnDataCollided. reason : " + _reason);
            
            if (_reason == eCloudDataStoreValueChangeReason.QUOTA_VIOLATION)
            {
                // The description joins the changed keys with commas; for example, keys A and B
                // give "changedKey : A,B" after the reason.
                Publish(new ShowModalPopupCommand
                {
                    Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService),
                    Description = string.Format("Data Conflict!. reason : {0}, changedKey : {1}", _reason, string.Join(",", _changedKeys)),
                    YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
                });
            }

            // For audit products, if they are not same, only union must be applied.
            foreach (var key in _changedKeys)
            {
                // The cloud value read here is the incoming one. Writing the union back keeps this
                // device's entries even if the other write lacked them. The local EncryptedStorage
                // list itself is not changed here.
                if (key.Equals(KEY_PURCHASED_PRODUCT))
                {
                    string localPurchasedProductList = EncryptedStorage.GetPurchasedNCIAPProductList();
                    string cloudPurchasedProductList = NPBinding.CloudServices.GetString(KEY_PURCHASED_PRODUCT);
                    NPBinding.CloudServices.SetString(KEY_PURCHASED_PRODUCT, Union(localPurchasedProductList, cloudPurchasedProductList));
                }
                else if (key.Equals(KEY_REWARDED_PRODUCT))
                {
                    // Same merge for the rewarded list, taken from its own local EncryptedStorage
                    // list.
                    string localRewardedProductList = EncryptedStorage.GetRewardedNRRewardProductList();
                    string cloudRewardedProductList = NPBinding.CloudServices.GetString(KEY_REWARDED_PRODUCT);
                    NPBinding.CloudServices.SetString(KEY_REWARDED_PRODUCT, Union(localRewardedProductList, cloudRewardedProductList));
                }
            }
        }

        /// <summary>
        /// Records the requested mode and resets SyncResult to None before asking the platform to
        /// sync, so the view shows no result until one is set again.
        /// </summary>
        public override void Synchronise(CloudServiceUIViewModel viewModel, SyncMode syncMode)
        {
            base.Synchronise(viewModel, syncMode);

            viewModel.SyncMode = syncMode;
            viewModel.SyncResult = SyncResult.None;

            NPBinding.CloudServices.Synchronise();
        }

        /// <summary>
        /// Writes every cloud key, then syncs. The summary values go first. The product lists are
        /// merged with what the cloud already holds, so a backup keeps entries another device
        /// wrote. The save file and GDE data replace the cloud copy outright.
        /// </summary>
        public override void BackupToCloud(CloudServiceUIViewModel viewModel)
        {
            base.BackupToCloud(viewModel);
            Debug.Log("CB BackupToCloud");

            // DateTime.Now.ToString() gives local time in the current culture's format, so the
            // stored text depends on the device's locale and time zone.
            NPBinding.CloudServices.SetString(KEY_SAVE_TIME, DateTime.Now.ToString());
            NPBinding.CloudServices.SetString(KEY_GAME_VERSION, MMTools.GetGameVersion());
            
            // Chapter, PlayingTime and LastSavedQuestMainName come from DialogueLua variables. The
            // int and float are widened for SetLong and SetDouble; for example, Chapter 3 is
            // stored as 3L.
            int localChapter = DialogueLua.GetVariable("Chapter").AsInt;
            NPBinding.CloudServices.SetLong(KEY_CHAPTER, (long)localChapter);
            Debug.Log("CB localChapter : " + localChapter);

            float localPlayingTime = DialogueLua.GetVariable("PlayingTime").AsFloat;
            NPBinding.CloudServices.SetDouble(KEY_PLAYING_TIME, (double)localPlayingTime);
            Debug.Log("CB localPlayingTime : " + localPlayingTime);
            
            string localLastSavedQuestMainName = DialogueLua.GetVariable("LastSavedQuestMainName").AsString;
            NPBinding.CloudServices.SetString(KEY_LAST_SAVED_QUEST_MAIN_NAME, localLastSavedQuestMainName);
            Debug.Log("CB localLastSavedQuestMainName : " + localLastSavedQuestMainName);

            // endingCount is read from the GDE save record addressed by
            // GDEItemKeys.Game_SaveData_SaveData.
            GDEGame_SaveDataData gdeSaveData = new GDEGame_SaveDataData(GDEItemKeys.Game_SaveData_SaveData);
            int localEndingCount = gdeSaveData.endingCount;
            NPBinding.CloudServices.SetLong(KEY_ENDING_COUNT, (long)localEndingCount);
            Debug.Log("CB localEndingCount : " + localEndingCount);

            string localPurchasedProductList = EncryptedStorage.GetPurchasedNCIAPProductList();
            string cloudPurchasedProductList = NPBinding.CloudServices.GetString(KEY_PURCHASED_PRODUCT);
            NPBinding.CloudServices.SetString(KEY_PURCHASED_PRODUCT, Union(localPurchasedProductList, cloudPurchasedProductList));
            Debug.Log("CB localPurchasedProduct : " + localPurchasedProductList);
            Debug.Log("CB cloudPurchasedProduct : " + cloudPurchasedProductList);
            
            string localRewardedProductList = EncryptedStorage.GetRewardedNRRewardProductList();
            string cloudRewardedProductList = NPBinding.CloudServices.GetString(KEY_REWARDED_PRODUCT);
            NPBinding.CloudServices.SetString(KEY_REWARDED_PRODUCT, Union(localRewardedProductList, cloudRewardedProductList));
            Debug.Log("CB localRewardedProduct : " + localRewardedProductList);
            Debug.Log("CB cloudRewardedProduct : " + cloudRewardedProductList);

            // Reads SaveData.txt under /Resources/Data/ as text. RestoreFromCloud writes back to
            // the same folder and file name, so the two must stay in step.
            MMTools.LoadTextFromFile("/Resources/Data/", "SaveData.txt", out string savedGameData);
            NPBinding.CloudServices.SetString(KEY_GAME_DATA, savedGameData);
            Debug.Log("CB savedGameData : " + savedGameData);

            // Only the ModifiedData dictionary is serialized; RestoreGDEData copies it back key by
            // key.
            NPBinding.CloudServices.SetString(KEY_GDE_DATA, MiniJson.Serialize(GDEDataManager.ModifiedData));
            
            // The sync is requested only after every key has been set, so it covers all of them.
            viewModel.ExecuteSynchronise(SyncMode.Backup);
        }

        /// <summary>
        /// Order matters here. Product lists merge into EncryptedStorage before ResetAllDataCommand
        /// is published. The save file and GDE data are written after that publish, and only then
        /// do the refresh event and LoadAllDataCommand go out. No synchronise is requested first,
        /// so the values read are whatever the store currently holds.
        /// </summary>
        public override void RestoreFromCloud(CloudServiceUIViewModel viewModel)
        {
            base.RestoreFromCloud(viewModel);
            Debug.Log("RestoreFromCloud");

            string cloudPurchasedProductData = NPBinding.CloudServices.GetString(KEY_PURCHASED_PRODUCT);
            EncryptedStorage.MergeWithPurchasedNCIAPProduct(cloudPurchasedProductData);
            Debug.Log("CB cloudPurchasedProductData : " + cloudPurchasedProductData);
            
            string cloudRewardedProductData = NPBinding.CloudServices.GetString(KEY_REWARDED_PRODUCT);
            EncryptedStorage.MergeWithNRRewardedProduct(cloudRewardedProductData);
            Debug.Log("CB cloudRewardedProductData : " + cloudRewardedProductData);

            Publish(new ResetAllDataCommand());
            
            // Overwrites the local SaveData.txt with the cloud text that BackupToCloud stored.
            string cloudGameData = NPBinding.CloudServices.GetString(KEY_GAME_DATA);
            MMTools.SaveTextToFile("/Resources/Data/", "SaveData.txt", cloudGameData);
            Debug.Log("CB cloudGameData : " + cloudGameData);

            RestoreGDEData();
            
            Publish(new EncryptedStorage.EncryptedStorageRefreshedEvent());
            Publish(new LoadAllDataCommand());         
        }

        /// <summary>
        /// Removes every key BackupToCloud writes, then syncs with SyncMode.None so the removals
        /// are pushed. Local data is left as it is.
        /// </summary>
        public override void DeleteInCloud(CloudServiceUIViewModel viewModel)
        {
            base.DeleteInCloud(viewModel);
            
            // Remove cloud datas
            NPBinding.CloudServices.RemoveKey(KEY_SAVE_TIME);

            NPBinding.CloudServices.RemoveKey(KEY_GAME_VERSION);
            NPBinding.CloudServices.RemoveKey(KEY_CHAPTER);
            NPBinding.CloudServices.RemoveKey(KEY_LAST_SAVED_QUEST_MAIN_NAME);
            NPBinding.CloudServices.RemoveKey(KEY_PLAYING_TIME);
            NPBinding.CloudServices.RemoveKey(KEY_ENDING_COUNT);
            
            NPBinding.CloudServices.RemoveKey(KEY_PURCHASED_PRODUCT);
            NPBinding.CloudServices.RemoveKey(KEY_REWARDED_PRODUCT);
            NPBinding.CloudServices.RemoveKey(KEY_GAME_DATA);

            NPBinding.CloudServices.RemoveKey(KEY_GDE_DATA);
            
            viewModel.ExecuteSynchronise(SyncMode.None);
            
            Debug.Log("CB Deleted Cloud data");
        }
        
        /// <summary>
        /// Parses the cloud GDE JSON and copies each top-level entry into
        /// GDEDataManager.ModifiedData. Entries with the same key are replaced and others are kept.
        /// A value that is not a dictionary is stored as null through the 'as' cast. If the parse
        /// result is not a dictionary, nothing is copied, yet MMTools.CheckAndUpdateVersion still
        /// runs.
        /// </summary>
        private void RestoreGDEData()
        {
            Debug.Log("Start RestoreGDEData");
            var modifiedData = MiniJson.Deserialize(NPBinding.CloudServices.GetString(KEY_GDE_DATA)) as Dictionary<string, object>;
            if (modifiedData != null)
            {
                foreach (KeyValuePair<string, object> kvp in modifiedData)
                {
                    GDEDataManager.ModifiedData[kvp.Key] = (kvp.Value as Dictionary<string, object>);
                }
            }

            MMTools.CheckAndUpdateVersion();
            Debug.Log("Finish Restore GDEData");
        }
        
        // 두 list의 합집합.
        private string Union(string data1, string data2)
        {
            // If either string is null or empty, the other is returned untouched and not
            // de-duplicated. Otherwise both are split on '/' and LINQ Union keeps first
            // occurrences in order, list1 first, dropping duplicates even within one list: "a/b/a"
            // and "b/c" give "a/b/c".
            if (string.IsNullOrEmpty(data1))
            {
                return data2;
            }

            if (string.IsNullOrEmpty(data2))
            {
                return data1;
            }
            
            List<string> list1 = data1.Split('/').ToList<string>();
            List<string> list2 = data2.Split('/').ToList<string>();

            string[] union = list1.Union(list2).ToArray();
            
            var unionedString = string.Join("/", union);
            return unionedString;
        }
    }
}
