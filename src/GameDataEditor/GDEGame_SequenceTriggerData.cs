// GameDataEditor-generated data class for the Game_SequenceTrigger schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_SequenceTriggerData : IGDEData
    {
        public GDEGame_SequenceTriggerData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string luaConditionKey = "luaCondition";
        private static string sequenceKey = "sequence";

        private string _luaCondition;

        public string luaCondition
        {
            get { return _luaCondition; }
            set
            {
                if(_luaCondition != value)
                {
                    _luaCondition = value;
                    GDEDataManager.SetString(_key, luaConditionKey, _luaCondition);
                }
            }
        }

        private string _sequence;

        public string sequence
        {
            get { return _sequence; }
            set
            {
                if(_sequence != value)
                {
                    _sequence = value;
                    GDEDataManager.SetString(_key, sequenceKey, _sequence);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_SequenceTrigger");
            dict.Merge(true, luaCondition.ToGDEDict(luaConditionKey));
            dict.Merge(true, sequence.ToGDEDict(sequenceKey));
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
                dict.TryGetString(luaConditionKey, out _luaCondition);
                dict.TryGetString(sequenceKey, out _sequence);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _luaCondition = GDEDataManager.GetString(_key, luaConditionKey, _luaCondition);
            _sequence = GDEDataManager.GetString(_key, sequenceKey, _sequence);
        }
    }
}
