// GameDataEditor-generated data class for the Game_MinigameMessage schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_MinigameMessageData : IGDEData
    {
        public GDEGame_MinigameMessageData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string messageKey = "message";

        private string _message;

        public string message
        {
            get { return _message; }
            set
            {
                if(_message != value)
                {
                    _message = value;
                    GDEDataManager.SetString(_key, messageKey, _message);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_MinigameMessage");
            dict.Merge(true, message.ToGDEDict(messageKey));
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
                dict.TryGetString(messageKey, out _message);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _message = GDEDataManager.GetString(_key, messageKey, _message);
        }
    }
}
