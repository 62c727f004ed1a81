/*
 * Wraps one keyed store item whose four fields are cached locally and written through to
 * GDEDataManager under the item's key plus a per-field key. Each property setter stores a new
 * value and persists it only when it differs from the cached one. LoadFromDict fills the cache
 * from a supplied dictionary and then calls LoadFromSavedData, which passes each cached value as
 * the third argument to the matching GDEDataManager getter. The reset methods ask GDEDataManager
 * to reset fields, then read the manager's dictionary for the key back into the cache directly,
 * bypassing the setters.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using System;

namespace GameDataEditor
{
	public class GDEGame_StoreProductData : IGDEData
	{
		#region Member Variables
		private static string crownAmountKey = "crownAmount";
		private static string storeProductIDKey = "storeProductID";
		private static string IAPProductIDKey = "IAPProductID";
		private static string originStoreProductIDKey = "originStoreProductID";
		private int _crownAmount;
		private string _storeProductID;
		private string _IAPProductID;
		private string _originStoreProductID;

		#endregion
		
		
		#region Constructors
		
		public GDEGame_StoreProductData( string key ) : base(key)
		{
			// Registration happens in the constructor, so every instance, clones included, is
			// registered under its schema name and key before any field is set.
			GDEDataManager.RegisterItem(this.SchemaName<GDEGame_StoreProductData>(), key);
		}
		
		#endregion
		
		#region Public Properties
		public int crownAmount
		{
			get
			{
				return _crownAmount;
			}
			set
			{
				// The equality check skips the write, so assigning the value already cached causes
				// no SetInt call.
				if(_crownAmount != value)
				{
					_crownAmount = value;
					GDEDataManager.SetInt(_key, crownAmountKey, _crownAmount);
				}
			}
		}
		
		public string storeProductID
		{
			get
			{
				return _storeProductID;
			}
			set
			{
				if(_storeProductID != value)
				{
					_storeProductID = value;
					GDEDataManager.SetString(_key, storeProductIDKey, _storeProductID);
				}
			}
		}
		
		public string IAPProductID
		{
			get
			{
				return _IAPProductID;
			}
			set
			{
				if(_IAPProductID != value)
				{
					_IAPProductID = value;
					GDEDataManager.SetString(_key, IAPProductIDKey, _IAPProductID);
				}
			}
		}
		
		public string originStoreProductID
		{
			get
			{
				return _originStoreProductID;
			}
			set
			{
				if(_originStoreProductID != value)
				{
					_originStoreProductID = value;
					GDEDataManager.SetString(_key, originStoreProductIDKey, _originStoreProductID);
				}
			}
		}
		#endregion
		
		
		#region Base Data

		public override Dictionary<string, object> SaveToDict()
		{
			var retVal = new Dictionary<string, object>();
			// The "_gdeSchema" entry records the schema name; each Merge(true, ...) call then adds
			// one field's entry under its field key.
			retVal.Add("_gdeSchema", "Game_StoreProduct");
			retVal.Merge(true, crownAmount.ToGDEDict(crownAmountKey));
			retVal.Merge(true, storeProductID.ToGDEDict(storeProductIDKey));
			retVal.Merge(true, IAPProductID.ToGDEDict(IAPProductIDKey));
			retVal.Merge(true, originStoreProductID.ToGDEDict(originStoreProductIDKey));
			
			return retVal;
		}

		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}

		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			// With no dictionary, the cached fields are left as they are and only the saved-data
			// step runs.
			if(dict == null)
			{
				LoadFromSavedData (dataKey);
				return;
			}
			dict.TryGetInt(crownAmountKey, out _crownAmount);
			dict.TryGetString(storeProductIDKey, out _storeProductID);
			dict.TryGetString(IAPProductIDKey, out _IAPProductID);
			dict.TryGetString(originStoreProductIDKey, out _originStoreProductID);

			
			// Running this after the dictionary reads means the dictionary values are what each
			// GDEDataManager getter receives as its third argument.
			LoadFromSavedData(dataKey);
		}
		
		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			_crownAmount = GDEDataManager.GetInt(_key, crownAmountKey, _crownAmount);
			_storeProductID = GDEDataManager.GetString(_key, storeProductIDKey, _storeProductID);
			_IAPProductID = GDEDataManager.GetString(_key, IAPProductIDKey, _IAPProductID);
			_originStoreProductID = GDEDataManager.GetString(_key, originStoreProductIDKey, _originStoreProductID);
		}

		#endregion

		#region Utility
		
		/// <summary>
		/// Clone the current GDE item and return a copy with all fields copied by value.  Any references will still point to the old memory space.
		/// </summary>
		public GDEGame_StoreProductData ShallowClone()
		{
			// A fresh GUID key gives the copy its own registration. The copy starts with default
			// field values, so for example a crownAmount of 0 matches them and triggers no SetInt
			// for that field.
			var key = Guid.NewGuid().ToString();
			var data = new GDEGame_StoreProductData(key);
			data.crownAmount = crownAmount;
			data.storeProductID = storeProductID;
			data.IAPProductID = IAPProductID;
			data.originStoreProductID = originStoreProductID;

			return data;
		}
		
		/// <summary>
		/// Clone the current GDE item and return a copy with all fields, iincluding references, copied by value.  
		/// </summary>
		public GDEGame_StoreProductData DeepClone()
		{
			// The fields are an int and three strings, so the shallow copy is returned as it stands.
			var data = ShallowClone();
			
			return data;
		}
		

			public void Reset_crownAmount()
			{
				GDEDataManager.ResetToDefault(_key, crownAmountKey);
				Dictionary<string, object> data;
				// Re-reading the manager's dictionary refreshes the cached field without calling
				// the setter.
				GDEDataManager.Get (_key, out data);
				data.TryGetInt(crownAmountKey, out _crownAmount);
			}

			public void Reset_storeProductID()
			{
				GDEDataManager.ResetToDefault(_key, storeProductIDKey);
				Dictionary<string, object> data;
				GDEDataManager.Get (_key, out data);
				data.TryGetString(storeProductIDKey, out _storeProductID);
			}

			public void Reset_IAPProductID()
			{
				GDEDataManager.ResetToDefault(_key, IAPProductIDKey);
				Dictionary<string, object> data;
				GDEDataManager.Get (_key, out data);
				data.TryGetString(IAPProductIDKey, out _IAPProductID);
			}



		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, storeProductIDKey);
			GDEDataManager.ResetToDefault(_key, IAPProductIDKey);
			GDEDataManager.ResetToDefault(_key, crownAmountKey);
			GDEDataManager.ResetToDefault(_key, originStoreProductIDKey);


			Dictionary<string, object> dict;
			// After all four resets, LoadFromDict refreshes every cached field in one pass,
			// including its saved-data step.
			GDEDataManager.Get (_key, out dict);
			LoadFromDict(_key, dict);		}
			#endregion
	}
}
