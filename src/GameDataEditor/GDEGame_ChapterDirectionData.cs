// GameDataEditor-generated data class for the Game_ChapterDirection schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_ChapterDirectionData : IGDEData
    {
        public GDEGame_ChapterDirectionData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string ChapterNumKey = "ChapterNum";
        private static string ChapterNameKey = "ChapterName";
        private static string conditionKey = "condition";

        private string _ChapterNum;

        public string ChapterNum
        {
            get { return _ChapterNum; }
            set
            {
                if(_ChapterNum != value)
                {
                    _ChapterNum = value;
                    GDEDataManager.SetString(_key, ChapterNumKey, _ChapterNum);
                }
            }
        }

        private string _ChapterName;

        public string ChapterName
        {
            get { return _ChapterName; }
            set
            {
                if(_ChapterName != value)
                {
                    _ChapterName = value;
                    GDEDataManager.SetString(_key, ChapterNameKey, _ChapterName);
                }
            }
        }

        private string _condition;

        public string condition
        {
            get { return _condition; }
            set
            {
                if(_condition != value)
                {
                    _condition = value;
                    GDEDataManager.SetString(_key, conditionKey, _condition);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_ChapterDirection");
            dict.Merge(true, ChapterNum.ToGDEDict(ChapterNumKey));
            dict.Merge(true, ChapterName.ToGDEDict(ChapterNameKey));
            dict.Merge(true, condition.ToGDEDict(conditionKey));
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
                dict.TryGetString(ChapterNumKey, out _ChapterNum);
                dict.TryGetString(ChapterNameKey, out _ChapterName);
                dict.TryGetString(conditionKey, out _condition);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _ChapterNum = GDEDataManager.GetString(_key, ChapterNumKey, _ChapterNum);
            _ChapterName = GDEDataManager.GetString(_key, ChapterNameKey, _ChapterName);
            _condition = GDEDataManager.GetString(_key, conditionKey, _condition);
        }
    }
}
