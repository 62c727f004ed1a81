// GameDataEditor-generated data class for the Game_EnvBGM schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_EnvBGMData : IGDEData
    {
        public GDEGame_EnvBGMData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string playPointKey = "playPoint";
        private static string soundNameKey = "soundName";
        private static string loopDelayMinKey = "loopDelayMin";
        private static string loopDelayMaxKey = "loopDelayMax";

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

        private float _loopDelayMin;

        public float loopDelayMin
        {
            get { return _loopDelayMin; }
            set
            {
                if(_loopDelayMin != value)
                {
                    _loopDelayMin = value;
                    GDEDataManager.SetFloat(_key, loopDelayMinKey, _loopDelayMin);
                }
            }
        }

        private float _loopDelayMax;

        public float loopDelayMax
        {
            get { return _loopDelayMax; }
            set
            {
                if(_loopDelayMax != value)
                {
                    _loopDelayMax = value;
                    GDEDataManager.SetFloat(_key, loopDelayMaxKey, _loopDelayMax);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_EnvBGM");
            dict.Merge(true, playPoint.ToGDEDict(playPointKey));
            dict.Merge(true, soundName.ToGDEDict(soundNameKey));
            dict.Merge(true, loopDelayMin.ToGDEDict(loopDelayMinKey));
            dict.Merge(true, loopDelayMax.ToGDEDict(loopDelayMaxKey));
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
                dict.TryGetFloat(loopDelayMinKey, out _loopDelayMin);
                dict.TryGetFloat(loopDelayMaxKey, out _loopDelayMax);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _playPoint = GDEDataManager.GetString(_key, playPointKey, _playPoint);
            _soundName = GDEDataManager.GetString(_key, soundNameKey, _soundName);
            _loopDelayMin = GDEDataManager.GetFloat(_key, loopDelayMinKey, _loopDelayMin);
            _loopDelayMax = GDEDataManager.GetFloat(_key, loopDelayMaxKey, _loopDelayMax);
        }
    }
}
