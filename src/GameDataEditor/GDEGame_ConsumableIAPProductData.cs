// GameDataEditor-generated data class for the Game_ConsumableIAPProduct schema: the fields the game reads and writes.
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEGame_ConsumableIAPProductData : IGDEData
    {
        public GDEGame_ConsumableIAPProductData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        private static string purchaseCostKey = "purchaseCost";

        private int _purchaseCost;

        public int purchaseCost
        {
            get { return _purchaseCost; }
            set
            {
                if(_purchaseCost != value)
                {
                    _purchaseCost = value;
                    GDEDataManager.SetInt(_key, purchaseCostKey, _purchaseCost);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_ConsumableIAPProduct");
            dict.Merge(true, purchaseCost.ToGDEDict(purchaseCostKey));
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
                dict.TryGetInt(purchaseCostKey, out _purchaseCost);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _purchaseCost = GDEDataManager.GetInt(_key, purchaseCostKey, _purchaseCost);
        }
    }
}
