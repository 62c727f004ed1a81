// GameDataEditor-generated data class for the Game_SaveData schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_SaveDataData : IGDEData
    {
        public GDEGame_SaveDataData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string endingCountKey = "endingCount";
        private static string isUsingTeatimeKey = "isUsingTeatime";

        private int _endingCount;

        public int endingCount
        {
            get { return _endingCount; }
            set
            {
                if(_endingCount != value)
                {
                    _endingCount = value;
                    GDEDataManager.SetInt(_key, endingCountKey, _endingCount);
                }
            }
        }

        private bool _isUsingTeatime;

        public bool isUsingTeatime
        {
            get { return _isUsingTeatime; }
            set
            {
                if(_isUsingTeatime != value)
                {
                    _isUsingTeatime = value;
                    GDEDataManager.SetBool(_key, isUsingTeatimeKey, _isUsingTeatime);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_SaveData");
            dict.Merge(true, endingCount.ToGDEDict(endingCountKey));
            dict.Merge(true, isUsingTeatime.ToGDEDict(isUsingTeatimeKey));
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
                dict.TryGetInt(endingCountKey, out _endingCount);
                dict.TryGetBool(isUsingTeatimeKey, out _isUsingTeatime);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _endingCount = GDEDataManager.GetInt(_key, endingCountKey, _endingCount);
            _isUsingTeatime = GDEDataManager.GetBool(_key, isUsingTeatimeKey, _isUsingTeatime);
        }

        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, endingCountKey);
            GDEDataManager.ResetToDefault(_key, isUsingTeatimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
