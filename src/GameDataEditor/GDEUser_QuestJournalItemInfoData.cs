// GameDataEditor-generated data class for the User_QuestJournalItemInfo schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEUser_QuestJournalItemInfoData : IGDEData
    {
        public GDEUser_QuestJournalItemInfoData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string questNameKey = "questName";
        private static string orderNumKey = "orderNum";
        private static string stoneNumKey = "stoneNum";
        private static string titleKey = "title";
        private static string localizedTitleKey = "localizedTitle";
        private static string localizedDescriptionKey = "localizedDescription";
        private static string spriteKeyKey = "spriteKey";

        private string _questName;

        public string questName
        {
            get { return _questName; }
            set
            {
                if(_questName != value)
                {
                    _questName = value;
                    GDEDataManager.SetString(_key, questNameKey, _questName);
                }
            }
        }

        private int _orderNum;

        public int orderNum
        {
            get { return _orderNum; }
            set
            {
                if(_orderNum != value)
                {
                    _orderNum = value;
                    GDEDataManager.SetInt(_key, orderNumKey, _orderNum);
                }
            }
        }

        private int _stoneNum;

        public int stoneNum
        {
            get { return _stoneNum; }
            set
            {
                if(_stoneNum != value)
                {
                    _stoneNum = value;
                    GDEDataManager.SetInt(_key, stoneNumKey, _stoneNum);
                }
            }
        }

        private string _title;

        public string title
        {
            get { return _title; }
            set
            {
                if(_title != value)
                {
                    _title = value;
                    GDEDataManager.SetString(_key, titleKey, _title);
                }
            }
        }

        private string _localizedTitle;

        public string localizedTitle
        {
            get { return _localizedTitle; }
            set
            {
                if(_localizedTitle != value)
                {
                    _localizedTitle = value;
                    GDEDataManager.SetString(_key, localizedTitleKey, _localizedTitle);
                }
            }
        }

        private string _localizedDescription;

        public string localizedDescription
        {
            get { return _localizedDescription; }
            set
            {
                if(_localizedDescription != value)
                {
                    _localizedDescription = value;
                    GDEDataManager.SetString(_key, localizedDescriptionKey, _localizedDescription);
                }
            }
        }

        private string _spriteKey;

        public string spriteKey
        {
            get { return _spriteKey; }
            set
            {
                if(_spriteKey != value)
                {
                    _spriteKey = value;
                    GDEDataManager.SetString(_key, spriteKeyKey, _spriteKey);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "User_QuestJournalItemInfo");
            dict.Merge(true, questName.ToGDEDict(questNameKey));
            dict.Merge(true, orderNum.ToGDEDict(orderNumKey));
            dict.Merge(true, stoneNum.ToGDEDict(stoneNumKey));
            dict.Merge(true, title.ToGDEDict(titleKey));
            dict.Merge(true, localizedTitle.ToGDEDict(localizedTitleKey));
            dict.Merge(true, localizedDescription.ToGDEDict(localizedDescriptionKey));
            dict.Merge(true, spriteKey.ToGDEDict(spriteKeyKey));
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
                dict.TryGetString(questNameKey, out _questName);
                dict.TryGetInt(orderNumKey, out _orderNum);
                dict.TryGetInt(stoneNumKey, out _stoneNum);
                dict.TryGetString(titleKey, out _title);
                dict.TryGetString(localizedTitleKey, out _localizedTitle);
                dict.TryGetString(localizedDescriptionKey, out _localizedDescription);
                dict.TryGetString(spriteKeyKey, out _spriteKey);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _questName = GDEDataManager.GetString(_key, questNameKey, _questName);
            _orderNum = GDEDataManager.GetInt(_key, orderNumKey, _orderNum);
            _stoneNum = GDEDataManager.GetInt(_key, stoneNumKey, _stoneNum);
            _title = GDEDataManager.GetString(_key, titleKey, _title);
            _localizedTitle = GDEDataManager.GetString(_key, localizedTitleKey, _localizedTitle);
            _localizedDescription = GDEDataManager.GetString(_key, localizedDescriptionKey, _localizedDescription);
            _spriteKey = GDEDataManager.GetString(_key, spriteKeyKey, _spriteKey);
        }
    }
}
