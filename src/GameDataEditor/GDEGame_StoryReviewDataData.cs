// GameDataEditor-generated data class for the Game_StoryReviewData schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_StoryReviewDataData : IGDEData
    {
        public GDEGame_StoryReviewDataData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string chapterKey = "chapter";
        private static string questMainNameKey = "questMainName";

        private int _chapter;

        public int chapter
        {
            get { return _chapter; }
            set
            {
                if(_chapter != value)
                {
                    _chapter = value;
                    GDEDataManager.SetInt(_key, chapterKey, _chapter);
                }
            }
        }

        private string _questMainName;

        public string questMainName
        {
            get { return _questMainName; }
            set
            {
                if(_questMainName != value)
                {
                    _questMainName = value;
                    GDEDataManager.SetString(_key, questMainNameKey, _questMainName);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_StoryReviewData");
            dict.Merge(true, chapter.ToGDEDict(chapterKey));
            dict.Merge(true, questMainName.ToGDEDict(questMainNameKey));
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
                dict.TryGetInt(chapterKey, out _chapter);
                dict.TryGetString(questMainNameKey, out _questMainName);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _chapter = GDEDataManager.GetInt(_key, chapterKey, _chapter);
            _questMainName = GDEDataManager.GetString(_key, questMainNameKey, _questMainName);
        }
    }
}
