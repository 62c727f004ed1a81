// GameDataEditor-generated data class for the Game_ObjectStatusData schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_ObjectStatusDataData : IGDEData
    {
        public GDEGame_ObjectStatusDataData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string bodyTypeKey = "bodyType";
        private static string defaultAnimationNameKey = "defaultAnimationName";
        private static string directionTypeKey = "directionType";
        private static string isDirectionChangeAvailableKey = "isDirectionChangeAvailable";
        private static string spriteKeyKey = "spriteKey";
        private static string triggerIconOffsetKey = "triggerIconOffset";

        private string _bodyType;

        public string bodyType
        {
            get { return _bodyType; }
            set
            {
                if(_bodyType != value)
                {
                    _bodyType = value;
                    GDEDataManager.SetString(_key, bodyTypeKey, _bodyType);
                }
            }
        }

        private string _defaultAnimationName;

        public string defaultAnimationName
        {
            get { return _defaultAnimationName; }
            set
            {
                if(_defaultAnimationName != value)
                {
                    _defaultAnimationName = value;
                    GDEDataManager.SetString(_key, defaultAnimationNameKey, _defaultAnimationName);
                }
            }
        }

        private string _directionType;

        public string directionType
        {
            get { return _directionType; }
            set
            {
                if(_directionType != value)
                {
                    _directionType = value;
                    GDEDataManager.SetString(_key, directionTypeKey, _directionType);
                }
            }
        }

        private bool _isDirectionChangeAvailable;

        public bool isDirectionChangeAvailable
        {
            get { return _isDirectionChangeAvailable; }
            set
            {
                if(_isDirectionChangeAvailable != value)
                {
                    _isDirectionChangeAvailable = value;
                    GDEDataManager.SetBool(_key, isDirectionChangeAvailableKey, _isDirectionChangeAvailable);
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

        private Vector2 _triggerIconOffset;

        public Vector2 triggerIconOffset
        {
            get { return _triggerIconOffset; }
            set
            {
                if(_triggerIconOffset != value)
                {
                    _triggerIconOffset = value;
                    GDEDataManager.SetVector2(_key, triggerIconOffsetKey, _triggerIconOffset);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_ObjectStatusData");
            dict.Merge(true, bodyType.ToGDEDict(bodyTypeKey));
            dict.Merge(true, defaultAnimationName.ToGDEDict(defaultAnimationNameKey));
            dict.Merge(true, directionType.ToGDEDict(directionTypeKey));
            dict.Merge(true, isDirectionChangeAvailable.ToGDEDict(isDirectionChangeAvailableKey));
            dict.Merge(true, spriteKey.ToGDEDict(spriteKeyKey));
            dict.Merge(true, triggerIconOffset.ToGDEDict(triggerIconOffsetKey));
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
                dict.TryGetString(bodyTypeKey, out _bodyType);
                dict.TryGetString(defaultAnimationNameKey, out _defaultAnimationName);
                dict.TryGetString(directionTypeKey, out _directionType);
                dict.TryGetBool(isDirectionChangeAvailableKey, out _isDirectionChangeAvailable);
                dict.TryGetString(spriteKeyKey, out _spriteKey);
                dict.TryGetVector2(triggerIconOffsetKey, out _triggerIconOffset);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _bodyType = GDEDataManager.GetString(_key, bodyTypeKey, _bodyType);
            _defaultAnimationName = GDEDataManager.GetString(_key, defaultAnimationNameKey, _defaultAnimationName);
            _directionType = GDEDataManager.GetString(_key, directionTypeKey, _directionType);
            _isDirectionChangeAvailable = GDEDataManager.GetBool(_key, isDirectionChangeAvailableKey, _isDirectionChangeAvailable);
            _spriteKey = GDEDataManager.GetString(_key, spriteKeyKey, _spriteKey);
            _triggerIconOffset = GDEDataManager.GetVector2(_key, triggerIconOffsetKey, _triggerIconOffset);
        }
    }
}
