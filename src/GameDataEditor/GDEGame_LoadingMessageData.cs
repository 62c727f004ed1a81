// GameDataEditor-generated data class for the Game_LoadingMessage schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_LoadingMessageData : IGDEData
    {
        public GDEGame_LoadingMessageData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string luaConditionKey = "luaCondition";
        private static string LoadingMessageKey = "LoadingMessage";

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

        private string _LoadingMessage;

        public string LoadingMessage
        {
            get { return _LoadingMessage; }
            set
            {
                if(_LoadingMessage != value)
                {
                    _LoadingMessage = value;
                    GDEDataManager.SetString(_key, LoadingMessageKey, _LoadingMessage);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_LoadingMessage");
            dict.Merge(true, luaCondition.ToGDEDict(luaConditionKey));
            dict.Merge(true, LoadingMessage.ToGDEDict(LoadingMessageKey));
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
                dict.TryGetString(LoadingMessageKey, out _LoadingMessage);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _luaCondition = GDEDataManager.GetString(_key, luaConditionKey, _luaCondition);
            _LoadingMessage = GDEDataManager.GetString(_key, LoadingMessageKey, _LoadingMessage);
        }
    }
}
