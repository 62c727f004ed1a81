// GameDataEditor-generated data class for the User_CharacterJournalItem schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEUser_CharacterJournalItemData : IGDEData
    {
        public GDEUser_CharacterJournalItemData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string charInfoIDKey = "charInfoID";
        private static string portraitKeyKey = "portraitKey";
        private static string descriptionKeyKey = "descriptionKey";

        private string _charInfoID;

        public string charInfoID
        {
            get { return _charInfoID; }
            set
            {
                if(_charInfoID != value)
                {
                    _charInfoID = value;
                    GDEDataManager.SetString(_key, charInfoIDKey, _charInfoID);
                }
            }
        }

        private string _portraitKey;

        public string portraitKey
        {
            get { return _portraitKey; }
            set
            {
                if(_portraitKey != value)
                {
                    _portraitKey = value;
                    GDEDataManager.SetString(_key, portraitKeyKey, _portraitKey);
                }
            }
        }

        private string _descriptionKey;

        public string descriptionKey
        {
            get { return _descriptionKey; }
            set
            {
                if(_descriptionKey != value)
                {
                    _descriptionKey = value;
                    GDEDataManager.SetString(_key, descriptionKeyKey, _descriptionKey);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "User_CharacterJournalItem");
            dict.Merge(true, charInfoID.ToGDEDict(charInfoIDKey));
            dict.Merge(true, portraitKey.ToGDEDict(portraitKeyKey));
            dict.Merge(true, descriptionKey.ToGDEDict(descriptionKeyKey));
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
                dict.TryGetString(charInfoIDKey, out _charInfoID);
                dict.TryGetString(portraitKeyKey, out _portraitKey);
                dict.TryGetString(descriptionKeyKey, out _descriptionKey);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _charInfoID = GDEDataManager.GetString(_key, charInfoIDKey, _charInfoID);
            _portraitKey = GDEDataManager.GetString(_key, portraitKeyKey, _portraitKey);
            _descriptionKey = GDEDataManager.GetString(_key, descriptionKeyKey, _descriptionKey);
        }
    }
}
