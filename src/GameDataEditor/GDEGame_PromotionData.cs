/*
 * Holds one saveable store-promotion record: a period in minutes, a list of compatible store
 * product IDs and six string values (store product IDs, prefs keys and a Lua condition). Each
 * value is kept in a private field and mirrored in GDEDataManager
 * under the item key _key. Setters write through only when a value changes, and the load methods
 * take schema values first and saved values second. Per-field resets and ResetAll restore the
 * manager's defaults and read them back into the fields. SaveToDict exports the current fields,
 * and the clones copy them under a new GUID key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

// IMPORTANT:
// If you make any custom changes, save this file under a new name!

namespace GameDataEditor
{
    #region Gameplay_Balance_Saveable_Objects
    
    public class GDEGame_PromotionData : IGDEData 
    {
        public GDEGame_PromotionData(string key)
            : base(key)
        {
            // Registers this key under the type's schema name as the object is built, so every
            // instance, cloned ones included, is known to the manager.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// The manager, SaveToDict and LoadFromDict all look values up by these names. Changing a
        /// name stops older saved values from being found.
        /// </summary>
        private static string periodMinuteKey = "periodMinute";
        private static string comparisonStoreProductIDKey = "comparisonStoreProductID";
        private static string promotionStoreProductIDKey = "promotionStoreProductID";
        private static string compatibilityStoreProductIDKey = "compatibilityStoreProductID";
        private static string productIDKey = "productID";
        private static string promotionStartDateOPKeyKey = "promotionStartDateOPKey";
        private static string IsPromotionOverOPKeyKey = "IsPromotionOverOPKey";
        private static string conditionKey = "condition";
                
        private int _periodMinute;
        
        public int periodMinute
        {
            get { return _periodMinute; }
            set
            {
                // Writing only on a real change keeps repeated assignments of the same number from
                // touching the manager.
                if(_periodMinute != value)
                {
                    _periodMinute = value; 
                    GDEDataManager.SetInt( _key, periodMinuteKey, _periodMinute); 
                }
            }
        }
        
        private string _comparisonStoreProductID;
        
        public string comparisonStoreProductID
        {
            get { return _comparisonStoreProductID; }
            set
            {
                // String != compares contents, so only a different text value causes a SetString
                // call.
                if(_comparisonStoreProductID != value)
                {
                    _comparisonStoreProductID = value; 
                    GDEDataManager.SetString( _key, comparisonStoreProductIDKey, _comparisonStoreProductID); 
                }
            }
        }
        
        private string _promotionStoreProductID;
        
        public string promotionStoreProductID
        {
            get { return _promotionStoreProductID; }
            set
            {
                if(_promotionStoreProductID != value)
                {
                    _promotionStoreProductID = value; 
                    GDEDataManager.SetString( _key, promotionStoreProductIDKey, _promotionStoreProductID); 
                }
            }
        }
        
        private List<string> _compatibilityStoreProductID;
        
        public List<string> compatibilityStoreProductID
        {
            get { return _compatibilityStoreProductID; }
            set
            {
                _compatibilityStoreProductID = value; 
                GDEDataManager.SetStringList( _key, compatibilityStoreProductIDKey, _compatibilityStoreProductID); 
            }
        }
        
        private string _productID;
        
        public string productID
        {
            get { return _productID; }
            set
            {
                if(_productID != value)
                {
                    _productID = value; 
                    GDEDataManager.SetString( _key, productIDKey, _productID); 
                }
            }
        }
        
        private string _promotionStartDateOPKey;
        
        public string promotionStartDateOPKey
        {
            get { return _promotionStartDateOPKey; }
            set
            {
                if(_promotionStartDateOPKey != value)
                {
                    _promotionStartDateOPKey = value; 
                    GDEDataManager.SetString( _key, promotionStartDateOPKeyKey, _promotionStartDateOPKey); 
                }
            }
        }
        
        private string _IsPromotionOverOPKey;
        
        public string IsPromotionOverOPKey
        {
            get { return _IsPromotionOverOPKey; }
            set
            {
                if(_IsPromotionOverOPKey != value)
                {
                    _IsPromotionOverOPKey = value; 
                    GDEDataManager.SetString( _key, IsPromotionOverOPKeyKey, _IsPromotionOverOPKey); 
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
                    GDEDataManager.SetString( _key, conditionKey, _condition); 
                }
            }
        }
        
        /// <summary>
        /// The result reflects the in-memory fields as they are now. Values changed directly in the
        /// manager but not yet loaded are not included.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            // Tags the dictionary with its schema name, which is needed to know which record type
            // the data belongs to.
            dict.Add("_gdeSchema", "Game_Promotion");
            dict.Merge(true,periodMinute.ToGDEDict(periodMinuteKey));
            dict.Merge(true,comparisonStoreProductID.ToGDEDict(comparisonStoreProductIDKey));
            dict.Merge(true,promotionStoreProductID.ToGDEDict(promotionStoreProductIDKey));
            dict.Merge(true,compatibilityStoreProductID.ToGDEDict(compatibilityStoreProductIDKey));
            dict.Merge(true,productID.ToGDEDict(productIDKey));
            dict.Merge(true,promotionStartDateOPKey.ToGDEDict(promotionStartDateOPKeyKey));
            dict.Merge(true,IsPromotionOverOPKey.ToGDEDict(IsPromotionOverOPKeyKey));
            dict.Merge(true,condition.ToGDEDict(conditionKey));
    
            return dict;
        }
        
        public override void UpdateCustomItems(bool rebuildKeyList)
        {

        }
        
        /// <summary>
        /// When dict is null, only saved data is read. Otherwise the dictionary values are read
        /// first and saved data then overrides them. For example, a schema productID "A" with a
        /// saved "B" ends as "B", and with nothing saved it stays "A".
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null) //attempt to load from user pref saved data
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
                // These calls fill the backing fields directly, not through the setters, so
                // loading never writes values back to the manager.
                dict.TryGetInt(periodMinuteKey, out _periodMinute);
                dict.TryGetString(comparisonStoreProductIDKey, out _comparisonStoreProductID);
                dict.TryGetString(promotionStoreProductIDKey, out _promotionStoreProductID);
                dict.TryGetStringList(compatibilityStoreProductIDKey, out _compatibilityStoreProductID);
                dict.TryGetString(productIDKey, out _productID);
                dict.TryGetString(promotionStartDateOPKeyKey, out _promotionStartDateOPKey);
                dict.TryGetString(IsPromotionOverOPKeyKey, out _IsPromotionOverOPKey);
                dict.TryGetString(conditionKey, out _condition);
                //load any saved data for this key
                LoadFromSavedData(dataKey);
            }
        }
        
        /// <summary>
        /// Each Get falls back to the field's current value, so this method can run alone on a
        /// fresh object or after LoadFromDict without discarding loaded values.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _periodMinute = GDEDataManager.GetInt(_key, periodMinuteKey, _periodMinute);
            _comparisonStoreProductID = GDEDataManager.GetString(_key, comparisonStoreProductIDKey, _comparisonStoreProductID);
            _promotionStoreProductID = GDEDataManager.GetString(_key, promotionStoreProductIDKey, _promotionStoreProductID);
            _compatibilityStoreProductID = GDEDataManager.GetStringList(_key, compatibilityStoreProductIDKey, _compatibilityStoreProductID);
            _productID = GDEDataManager.GetString(_key, productIDKey, _productID);
            _promotionStartDateOPKey = GDEDataManager.GetString(_key, promotionStartDateOPKeyKey, _promotionStartDateOPKey);
            _IsPromotionOverOPKey = GDEDataManager.GetString(_key, IsPromotionOverOPKeyKey, _IsPromotionOverOPKey);
            _condition = GDEDataManager.GetString(_key, conditionKey, _condition);
        }
        
        /// <summary>
        /// The new item gets a random GUID key, so it never shares stored values with the source.
        /// Each setter call writes the copied value under that key whenever it differs from the new
        /// item's field.
        /// </summary>
        public GDEGame_PromotionData ShallowClone()
        {
            var newKey = System.Guid.NewGuid().ToString();
            var newGDEData = new GDEGame_PromotionData(newKey);
            newGDEData.periodMinute = periodMinute;
            
            newGDEData.comparisonStoreProductID = comparisonStoreProductID;
            
            newGDEData.promotionStoreProductID = promotionStoreProductID;
            
            newGDEData.compatibilityStoreProductID = compatibilityStoreProductID == null ? null : new List<string>(compatibilityStoreProductID);
            
            newGDEData.productID = productID;
            
            newGDEData.promotionStartDateOPKey = promotionStartDateOPKey;
            
            newGDEData.IsPromotionOverOPKey = IsPromotionOverOPKey;
            
            newGDEData.condition = condition;
            
            return newGDEData;
        }
    
        /// <summary>
        /// Identical to ShallowClone, which already copies the one list field, so the two items
        /// stay independent.
        /// </summary>
        public GDEGame_PromotionData DeepClone()
        {
            var newGDEData = ShallowClone();
            return newGDEData;
        }
        
        /// <summary>
        /// The manager is reset first and the item's dictionary is fetched afterwards. Reversing
        /// the order would read the value from before the reset.
        /// </summary>
        public void Reset_periodMinute()
        {
            GDEDataManager.ResetToDefault(_key, periodMinuteKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(periodMinuteKey, out _periodMinute);
        }
        
        public void Reset_comparisonStoreProductID()
        {
            GDEDataManager.ResetToDefault(_key, comparisonStoreProductIDKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Reads into the field directly, so the reset value is not written back through the
            // setter.
            dict.TryGetString(comparisonStoreProductIDKey, out _comparisonStoreProductID);
        }
        
        public void Reset_promotionStoreProductID()
        {
            GDEDataManager.ResetToDefault(_key, promotionStoreProductIDKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(promotionStoreProductIDKey, out _promotionStoreProductID);
        }
        
        public void Reset_compatibilityStoreProductID()
        {
            GDEDataManager.ResetToDefault(_key, compatibilityStoreProductIDKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetStringList(compatibilityStoreProductIDKey, out _compatibilityStoreProductID);
        }
        
        public void Reset_productID()
        {
            GDEDataManager.ResetToDefault(_key, productIDKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(productIDKey, out _productID);
        }
        
        public void Reset_promotionStartDateOPKey()
        {
            GDEDataManager.ResetToDefault(_key, promotionStartDateOPKeyKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(promotionStartDateOPKeyKey, out _promotionStartDateOPKey);
        }
        
        /// <summary>
        /// Resets all eight names in the manager; their order has no effect, since each reset touches
        /// a different name. The reload through LoadFromDict then reads the refreshed dictionary
        /// followed by any saved data.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, comparisonStoreProductIDKey);
            GDEDataManager.ResetToDefault(_key, promotionStoreProductIDKey);
            GDEDataManager.ResetToDefault(_key, compatibilityStoreProductIDKey);
            GDEDataManager.ResetToDefault(_key, productIDKey);
            GDEDataManager.ResetToDefault(_key, promotionStartDateOPKeyKey);
            GDEDataManager.ResetToDefault(_key, IsPromotionOverOPKeyKey);
            GDEDataManager.ResetToDefault(_key, conditionKey);
            GDEDataManager.ResetToDefault(_key, periodMinuteKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
    
    #endregion
}
