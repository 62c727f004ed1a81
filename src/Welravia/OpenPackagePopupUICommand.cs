/*
 * Command that carries a single StoreProductGDEKey string, written to and read from a one-key JSON
 * object.
 */
using uFrame.MVVM;
using GameDataEditor;
using uFrame.Json;


namespace Welravia 
{
    public struct OpenPackagePopupUICommand : IJSonSerializable
	{
		//fields
		string _StoreProductGDEKey;
		//properties
		public string StoreProductGDEKey
		{
			get
			{
				return _StoreProductGDEKey;
			}
			set
			{
				_StoreProductGDEKey = value;
			}

		}

        /// <summary>
        /// Serializes into a json string
        /// </summary>
        public string Serialize()
        {
            var jsonClass = new JSONClass();
            // This key name must match the one Deserialize looks up.
            jsonClass.Add("StoreProductGDEKey", new JSONData(StoreProductGDEKey));
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
            var jsonNode = JSON.Parse(json);
            // An absent key leaves StoreProductGDEKey as it was, which is null on a newly created
            // struct.
            if(jsonNode["StoreProductGDEKey"] != null)
            {
                StoreProductGDEKey = jsonNode["StoreProductGDEKey"].AsString;
            }
        }
	}
}
