// GameDataEditor-generated data class for the Game_LevelInfo schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_LevelInfoData : IGDEData
    {
        public GDEGame_LevelInfoData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string levelNameKey = "levelName";
        private static string backgroundImageKey = "backgroundImage";
        private static string defaultPlayPointKey = "defaultPlayPoint";
        private static string alterPlayPointKey = "alterPlayPoint";
        private static string alterPlayConditionKey = "alterPlayCondition";

        private string _levelName;

        public string levelName
        {
            get { return _levelName; }
            set
            {
                if(_levelName != value)
                {
                    _levelName = value;
                    GDEDataManager.SetString(_key, levelNameKey, _levelName);
                }
            }
        }

        private string _backgroundImage;

        public string backgroundImage
        {
            get { return _backgroundImage; }
            set
            {
                if(_backgroundImage != value)
                {
                    _backgroundImage = value;
                    GDEDataManager.SetString(_key, backgroundImageKey, _backgroundImage);
                }
            }
        }

        private string _defaultPlayPoint;

        public string defaultPlayPoint
        {
            get { return _defaultPlayPoint; }
            set
            {
                if(_defaultPlayPoint != value)
                {
                    _defaultPlayPoint = value;
                    GDEDataManager.SetString(_key, defaultPlayPointKey, _defaultPlayPoint);
                }
            }
        }

        private string _alterPlayPoint;

        public string alterPlayPoint
        {
            get { return _alterPlayPoint; }
            set
            {
                if(_alterPlayPoint != value)
                {
                    _alterPlayPoint = value;
                    GDEDataManager.SetString(_key, alterPlayPointKey, _alterPlayPoint);
                }
            }
        }

        private string _alterPlayCondition;

        public string alterPlayCondition
        {
            get { return _alterPlayCondition; }
            set
            {
                if(_alterPlayCondition != value)
                {
                    _alterPlayCondition = value;
                    GDEDataManager.SetString(_key, alterPlayConditionKey, _alterPlayCondition);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_LevelInfo");
            dict.Merge(true, levelName.ToGDEDict(levelNameKey));
            dict.Merge(true, backgroundImage.ToGDEDict(backgroundImageKey));
            dict.Merge(true, defaultPlayPoint.ToGDEDict(defaultPlayPointKey));
            dict.Merge(true, alterPlayPoint.ToGDEDict(alterPlayPointKey));
            dict.Merge(true, alterPlayCondition.ToGDEDict(alterPlayConditionKey));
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
                dict.TryGetString(levelNameKey, out _levelName);
                dict.TryGetString(backgroundImageKey, out _backgroundImage);
                dict.TryGetString(defaultPlayPointKey, out _defaultPlayPoint);
                dict.TryGetString(alterPlayPointKey, out _alterPlayPoint);
                dict.TryGetString(alterPlayConditionKey, out _alterPlayCondition);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _levelName = GDEDataManager.GetString(_key, levelNameKey, _levelName);
            _backgroundImage = GDEDataManager.GetString(_key, backgroundImageKey, _backgroundImage);
            _defaultPlayPoint = GDEDataManager.GetString(_key, defaultPlayPointKey, _defaultPlayPoint);
            _alterPlayPoint = GDEDataManager.GetString(_key, alterPlayPointKey, _alterPlayPoint);
            _alterPlayCondition = GDEDataManager.GetString(_key, alterPlayConditionKey, _alterPlayCondition);
        }
    }
}
