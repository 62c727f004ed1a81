// GameDataEditor-generated data class for the Game_BGM schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_BGMData : IGDEData
    {
        public GDEGame_BGMData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string playPointKey = "playPoint";
        private static string soundNameKey = "soundName";

        private string _playPoint;

        public string playPoint
        {
            get { return _playPoint; }
            set
            {
                if(_playPoint != value)
                {
                    _playPoint = value;
                    GDEDataManager.SetString(_key, playPointKey, _playPoint);
                }
            }
        }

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
            dict.Add("_gdeSchema", "Game_BGM");
            dict.Merge(true, playPoint.ToGDEDict(playPointKey));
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
                dict.TryGetString(playPointKey, out _playPoint);
                dict.TryGetString(soundNameKey, out _soundName);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _playPoint = GDEDataManager.GetString(_key, playPointKey, _playPoint);
            _soundName = GDEDataManager.GetString(_key, soundNameKey, _soundName);
        }
    }
}
