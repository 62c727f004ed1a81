// GameDataEditor-generated data class for the Game_IllustData schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_IllustDataData : IGDEData
    {
        public GDEGame_IllustDataData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string illustIDKey = "illustID";
        private static string acquisitionTypeKey = "acquisitionType";
        private static string isUnlockedKey = "isUnlocked";
        private static string openConditionEventMainNameKey = "openConditionEventMainName";
        private static string spriteKeyKey = "spriteKey";
        private static string thumbnailSpriteKeyKey = "thumbnailSpriteKey";
        private static string IllustSoundPlaypointKey = "IllustSoundPlaypoint";

        private string _illustID;

        public string illustID
        {
            get { return _illustID; }
            set
            {
                if(_illustID != value)
                {
                    _illustID = value;
                    GDEDataManager.SetString(_key, illustIDKey, _illustID);
                }
            }
        }

        private string _acquisitionType;

        public string acquisitionType
        {
            get { return _acquisitionType; }
            set
            {
                if(_acquisitionType != value)
                {
                    _acquisitionType = value;
                    GDEDataManager.SetString(_key, acquisitionTypeKey, _acquisitionType);
                }
            }
        }

        private bool _isUnlocked;

        public bool isUnlocked
        {
            get { return _isUnlocked; }
            set
            {
                if(_isUnlocked != value)
                {
                    _isUnlocked = value;
                    GDEDataManager.SetBool(_key, isUnlockedKey, _isUnlocked);
                }
            }
        }

        private string _openConditionEventMainName;

        public string openConditionEventMainName
        {
            get { return _openConditionEventMainName; }
            set
            {
                if(_openConditionEventMainName != value)
                {
                    _openConditionEventMainName = value;
                    GDEDataManager.SetString(_key, openConditionEventMainNameKey, _openConditionEventMainName);
                }
            }
        }

        private string _spriteKey;

        public string spriteKey
        {
            get { return _spriteKey; }
            set
            {
                if(_spriteKey != value)
                {
                    _spriteKey = value;
                    GDEDataManager.SetString(_key, spriteKeyKey, _spriteKey);
                }
            }
        }

        private string _thumbnailSpriteKey;

        public string thumbnailSpriteKey
        {
            get { return _thumbnailSpriteKey; }
            set
            {
                if(_thumbnailSpriteKey != value)
                {
                    _thumbnailSpriteKey = value;
                    GDEDataManager.SetString(_key, thumbnailSpriteKeyKey, _thumbnailSpriteKey);
                }
            }
        }

        private string _IllustSoundPlaypoint;

        public string IllustSoundPlaypoint
        {
            get { return _IllustSoundPlaypoint; }
            set
            {
                if(_IllustSoundPlaypoint != value)
                {
                    _IllustSoundPlaypoint = value;
                    GDEDataManager.SetString(_key, IllustSoundPlaypointKey, _IllustSoundPlaypoint);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_IllustData");
            dict.Merge(true, illustID.ToGDEDict(illustIDKey));
            dict.Merge(true, acquisitionType.ToGDEDict(acquisitionTypeKey));
            dict.Merge(true, isUnlocked.ToGDEDict(isUnlockedKey));
            dict.Merge(true, openConditionEventMainName.ToGDEDict(openConditionEventMainNameKey));
            dict.Merge(true, spriteKey.ToGDEDict(spriteKeyKey));
            dict.Merge(true, thumbnailSpriteKey.ToGDEDict(thumbnailSpriteKeyKey));
            dict.Merge(true, IllustSoundPlaypoint.ToGDEDict(IllustSoundPlaypointKey));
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
                dict.TryGetString(illustIDKey, out _illustID);
                dict.TryGetString(acquisitionTypeKey, out _acquisitionType);
                dict.TryGetBool(isUnlockedKey, out _isUnlocked);
                dict.TryGetString(openConditionEventMainNameKey, out _openConditionEventMainName);
                dict.TryGetString(spriteKeyKey, out _spriteKey);
                dict.TryGetString(thumbnailSpriteKeyKey, out _thumbnailSpriteKey);
                dict.TryGetString(IllustSoundPlaypointKey, out _IllustSoundPlaypoint);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _illustID = GDEDataManager.GetString(_key, illustIDKey, _illustID);
            _acquisitionType = GDEDataManager.GetString(_key, acquisitionTypeKey, _acquisitionType);
            _isUnlocked = GDEDataManager.GetBool(_key, isUnlockedKey, _isUnlocked);
            _openConditionEventMainName = GDEDataManager.GetString(_key, openConditionEventMainNameKey, _openConditionEventMainName);
            _spriteKey = GDEDataManager.GetString(_key, spriteKeyKey, _spriteKey);
            _thumbnailSpriteKey = GDEDataManager.GetString(_key, thumbnailSpriteKeyKey, _thumbnailSpriteKey);
            _IllustSoundPlaypoint = GDEDataManager.GetString(_key, IllustSoundPlaypointKey, _IllustSoundPlaypoint);
        }
    }
}
