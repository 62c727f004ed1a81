// GameDataEditor-generated data class for the User_AchievementItem schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEUser_AchievementItemData : IGDEData
    {
        public GDEUser_AchievementItemData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string nameKey = "name";
        private static string orderKey = "order";
        private static string achievementTypeKey = "achievementType";
        private static string localizedTitleKeyKey = "localizedTitleKey";
        private static string popupContentsKey = "popupContents";
        private static string isUnlockedKey = "isUnlocked";
        private static string isVerifiedKey = "isVerified";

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

        private int _order;

        public int order
        {
            get { return _order; }
            set
            {
                if(_order != value)
                {
                    _order = value;
                    GDEDataManager.SetInt(_key, orderKey, _order);
                }
            }
        }

        private string _achievementType;

        public string achievementType
        {
            get { return _achievementType; }
            set
            {
                if(_achievementType != value)
                {
                    _achievementType = value;
                    GDEDataManager.SetString(_key, achievementTypeKey, _achievementType);
                }
            }
        }

        private string _localizedTitleKey;

        public string localizedTitleKey
        {
            get { return _localizedTitleKey; }
            set
            {
                if(_localizedTitleKey != value)
                {
                    _localizedTitleKey = value;
                    GDEDataManager.SetString(_key, localizedTitleKeyKey, _localizedTitleKey);
                }
            }
        }

        private List<string> _popupContents;

        public List<string> popupContents
        {
            get { return _popupContents; }
            set
            {
                _popupContents = value;
                GDEDataManager.SetStringList(_key, popupContentsKey, _popupContents);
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

        private bool _isVerified;

        public bool isVerified
        {
            get { return _isVerified; }
            set
            {
                if(_isVerified != value)
                {
                    _isVerified = value;
                    GDEDataManager.SetBool(_key, isVerifiedKey, _isVerified);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "User_AchievementItem");
            dict.Merge(true, name.ToGDEDict(nameKey));
            dict.Merge(true, order.ToGDEDict(orderKey));
            dict.Merge(true, achievementType.ToGDEDict(achievementTypeKey));
            dict.Merge(true, localizedTitleKey.ToGDEDict(localizedTitleKeyKey));
            dict.Merge(true, popupContents.ToGDEDict(popupContentsKey));
            dict.Merge(true, isUnlocked.ToGDEDict(isUnlockedKey));
            dict.Merge(true, isVerified.ToGDEDict(isVerifiedKey));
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
                dict.TryGetInt(orderKey, out _order);
                dict.TryGetString(achievementTypeKey, out _achievementType);
                dict.TryGetString(localizedTitleKeyKey, out _localizedTitleKey);
                dict.TryGetStringList(popupContentsKey, out _popupContents);
                dict.TryGetBool(isUnlockedKey, out _isUnlocked);
                dict.TryGetBool(isVerifiedKey, out _isVerified);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _name = GDEDataManager.GetString(_key, nameKey, _name);
            _order = GDEDataManager.GetInt(_key, orderKey, _order);
            _achievementType = GDEDataManager.GetString(_key, achievementTypeKey, _achievementType);
            _localizedTitleKey = GDEDataManager.GetString(_key, localizedTitleKeyKey, _localizedTitleKey);
            _popupContents = GDEDataManager.GetStringList(_key, popupContentsKey, _popupContents);
            _isUnlocked = GDEDataManager.GetBool(_key, isUnlockedKey, _isUnlocked);
            _isVerified = GDEDataManager.GetBool(_key, isVerifiedKey, _isVerified);
        }

        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, nameKey);
            GDEDataManager.ResetToDefault(_key, orderKey);
            GDEDataManager.ResetToDefault(_key, achievementTypeKey);
            GDEDataManager.ResetToDefault(_key, localizedTitleKeyKey);
            GDEDataManager.ResetToDefault(_key, popupContentsKey);
            GDEDataManager.ResetToDefault(_key, isUnlockedKey);
            GDEDataManager.ResetToDefault(_key, isVerifiedKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
