// GameDataEditor-generated data class for the User_LondonJournalItem schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEUser_LondonJournalItemData : IGDEData
    {
        public GDEUser_LondonJournalItemData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string nameKey = "name";
        private static string chapterNumberKey = "chapterNumber";
        private static string achievementCategoryKey = "achievementCategory";
        private static string localizedNameKey = "localizedName";
        private static string localizedDescriptionKeyKey = "localizedDescriptionKey";
        private static string isUnlockedKey = "isUnlocked";

        private string _name;

        public string name
        {
            get { return _name; }
            set
            {
                if(_name != value)
                {
                    _name = value;
                    GDEDataManager.SetString(_key, nameKey, _name);
                }
            }
        }

        private int _chapterNumber;

        public int chapterNumber
        {
            get { return _chapterNumber; }
            set
            {
                if(_chapterNumber != value)
                {
                    _chapterNumber = value;
                    GDEDataManager.SetInt(_key, chapterNumberKey, _chapterNumber);
                }
            }
        }

        private string _achievementCategory;

        public string achievementCategory
        {
            get { return _achievementCategory; }
            set
            {
                if(_achievementCategory != value)
                {
                    _achievementCategory = value;
                    GDEDataManager.SetString(_key, achievementCategoryKey, _achievementCategory);
                }
            }
        }

        private string _localizedName;

        public string localizedName
        {
            get { return _localizedName; }
            set
            {
                if(_localizedName != value)
                {
                    _localizedName = value;
                    GDEDataManager.SetString(_key, localizedNameKey, _localizedName);
                }
            }
        }

        private string _localizedDescriptionKey;

        public string localizedDescriptionKey
        {
            get { return _localizedDescriptionKey; }
            set
            {
                if(_localizedDescriptionKey != value)
                {
                    _localizedDescriptionKey = value;
                    GDEDataManager.SetString(_key, localizedDescriptionKeyKey, _localizedDescriptionKey);
                }
            }
        }

        private bool _isUnlocked;

        public bool isUnlocked
        {
            get { return _isUnlocked; }
            set
            {
                if(_isUnlocked != value)
                {
                    _isUnlocked = value;
                    GDEDataManager.SetBool(_key, isUnlockedKey, _isUnlocked);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "User_LondonJournalItem");
            dict.Merge(true, name.ToGDEDict(nameKey));
            dict.Merge(true, chapterNumber.ToGDEDict(chapterNumberKey));
            dict.Merge(true, achievementCategory.ToGDEDict(achievementCategoryKey));
            dict.Merge(true, localizedName.ToGDEDict(localizedNameKey));
            dict.Merge(true, localizedDescriptionKey.ToGDEDict(localizedDescriptionKeyKey));
            dict.Merge(true, isUnlocked.ToGDEDict(isUnlockedKey));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
                dict.TryGetString(nameKey, out _name);
                dict.TryGetInt(chapterNumberKey, out _chapterNumber);
                dict.TryGetString(achievementCategoryKey, out _achievementCategory);
                dict.TryGetString(localizedNameKey, out _localizedName);
                dict.TryGetString(localizedDescriptionKeyKey, out _localizedDescriptionKey);
                dict.TryGetBool(isUnlockedKey, out _isUnlocked);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _name = GDEDataManager.GetString(_key, nameKey, _name);
            _chapterNumber = GDEDataManager.GetInt(_key, chapterNumberKey, _chapterNumber);
            _achievementCategory = GDEDataManager.GetString(_key, achievementCategoryKey, _achievementCategory);
            _localizedName = GDEDataManager.GetString(_key, localizedNameKey, _localizedName);
            _localizedDescriptionKey = GDEDataManager.GetString(_key, localizedDescriptionKeyKey, _localizedDescriptionKey);
            _isUnlocked = GDEDataManager.GetBool(_key, isUnlockedKey, _isUnlocked);
        }

        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, nameKey);
            GDEDataManager.ResetToDefault(_key, chapterNumberKey);
            GDEDataManager.ResetToDefault(_key, achievementCategoryKey);
            GDEDataManager.ResetToDefault(_key, localizedNameKey);
            GDEDataManager.ResetToDefault(_key, localizedDescriptionKeyKey);
            GDEDataManager.ResetToDefault(_key, isUnlockedKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
