// GameDataEditor-generated data class for the Game_LevelObjectSetting schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_LevelObjectSettingData : IGDEData
    {
        public GDEGame_LevelObjectSettingData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string conditionKey = "condition";
        private static string actionKey = "action";

        private string _condition;

        public string condition
        {
            get { return _condition; }
            set
            {
                if(_condition != value)
                {
                    _condition = value;
                    GDEDataManager.SetString(_key, conditionKey, _condition);
                }
            }
        }

        private string _action;

        public string action
        {
            get { return _action; }
            set
            {
                if(_action != value)
                {
                    _action = value;
                    GDEDataManager.SetString(_key, actionKey, _action);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_LevelObjectSetting");
            dict.Merge(true, condition.ToGDEDict(conditionKey));
            dict.Merge(true, action.ToGDEDict(actionKey));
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
                dict.TryGetString(conditionKey, out _condition);
                dict.TryGetString(actionKey, out _action);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _condition = GDEDataManager.GetString(_key, conditionKey, _condition);
            _action = GDEDataManager.GetString(_key, actionKey, _action);
        }
    }
}
