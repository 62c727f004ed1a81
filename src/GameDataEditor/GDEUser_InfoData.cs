// GameDataEditor-generated data class for the User_Info schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEUser_InfoData : IGDEData
    {
        public GDEUser_InfoData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string versionKey = "version";
        private static string prevVersionKey = "prevVersion";
        private static string didRateAppKey = "didRateApp";
        private static string LanguageKey = "Language";

        private string _version;

        public string version
        {
            get { return _version; }
            set
            {
                if(_version != value)
                {
                    _version = value;
                    GDEDataManager.SetString(_key, versionKey, _version);
                }
            }
        }

        private string _prevVersion;

        public string prevVersion
        {
            get { return _prevVersion; }
            set
            {
                if(_prevVersion != value)
                {
                    _prevVersion = value;
                    GDEDataManager.SetString(_key, prevVersionKey, _prevVersion);
                }
            }
        }

        private bool _didRateApp;

        public bool didRateApp
        {
            get { return _didRateApp; }
            set
            {
                if(_didRateApp != value)
                {
                    _didRateApp = value;
                    GDEDataManager.SetBool(_key, didRateAppKey, _didRateApp);
                }
            }
        }

        private string _Language;

        public string Language
        {
            get { return _Language; }
            set
            {
                if(_Language != value)
                {
                    _Language = value;
                    GDEDataManager.SetString(_key, LanguageKey, _Language);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "User_Info");
            dict.Merge(true, version.ToGDEDict(versionKey));
            dict.Merge(true, prevVersion.ToGDEDict(prevVersionKey));
            dict.Merge(true, didRateApp.ToGDEDict(didRateAppKey));
            dict.Merge(true, Language.ToGDEDict(LanguageKey));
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
                dict.TryGetString(versionKey, out _version);
                dict.TryGetString(prevVersionKey, out _prevVersion);
                dict.TryGetBool(didRateAppKey, out _didRateApp);
                dict.TryGetString(LanguageKey, out _Language);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _version = GDEDataManager.GetString(_key, versionKey, _version);
            _prevVersion = GDEDataManager.GetString(_key, prevVersionKey, _prevVersion);
            _didRateApp = GDEDataManager.GetBool(_key, didRateAppKey, _didRateApp);
            _Language = GDEDataManager.GetString(_key, LanguageKey, _Language);
        }
    }
}
