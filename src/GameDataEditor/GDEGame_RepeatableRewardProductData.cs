// GameDataEditor-generated data class for the Game_RepeatableRewardProduct schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_RepeatableRewardProductData : IGDEData
    {
        public GDEGame_RepeatableRewardProductData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string rewardCrownKey = "rewardCrown";

        private int _rewardCrown;

        public int rewardCrown
        {
            get { return _rewardCrown; }
            set
            {
                if(_rewardCrown != value)
                {
                    _rewardCrown = value;
                    GDEDataManager.SetInt(_key, rewardCrownKey, _rewardCrown);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_RepeatableRewardProduct");
            dict.Merge(true, rewardCrown.ToGDEDict(rewardCrownKey));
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
                dict.TryGetInt(rewardCrownKey, out _rewardCrown);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _rewardCrown = GDEDataManager.GetInt(_key, rewardCrownKey, _rewardCrown);
        }
    }
}
