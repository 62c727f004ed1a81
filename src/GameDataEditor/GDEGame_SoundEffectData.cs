// GameDataEditor-generated data class for the Game_SoundEffect schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_SoundEffectData : IGDEData
    {
        public GDEGame_SoundEffectData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string soundNameKey = "soundName";

        private string _soundName;

        public string soundName
        {
            get { return _soundName; }
            set
            {
                if(_soundName != value)
                {
                    _soundName = value;
                    GDEDataManager.SetString(_key, soundNameKey, _soundName);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_SoundEffect");
            dict.Merge(true, soundName.ToGDEDict(soundNameKey));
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
                dict.TryGetString(soundNameKey, out _soundName);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _soundName = GDEDataManager.GetString(_key, soundNameKey, _soundName);
        }
    }
}
