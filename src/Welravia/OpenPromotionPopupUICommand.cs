/*
 * Command struct carrying promotion GDE data in memory. Serialize writes an empty object and
 * Deserialize ignores its input, so the data does not survive a JSON round trip.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using GameDataEditor;
    
    
    public struct OpenPromotionPopupUICommand : uFrame.MVVM.IJSonSerializable
    {
        private GDEGame_PromotionData _PromotionGDEData;
        
        public GDEGame_PromotionData PromotionGDEData
        {
            get
            {
                return _PromotionGDEData;
            }
            set
            {
                _PromotionGDEData = value;
            }
        }
        
        /// <summary>
        /// Writes no keys, not even PromotionGDEData.
        /// </summary>
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonClass = new uFrame.Json.JSONClass();
            return jsonClass.ToString();
        }
        
        public void Deserialize(string json)
        {
        }
    }
}
