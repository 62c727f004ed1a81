/*
 * Command struct carrying a crown event's GDE data in memory. Serialize writes an empty object and
 * Deserialize ignores its input, so that data does not survive a JSON round trip.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using GameDataEditor;
    
    
    public struct OpenCrownEventPopupUICommand : uFrame.MVVM.IJSonSerializable
    {
        private GDEGame_CrownEventData _CrownEventGDEData;
        
        public GDEGame_CrownEventData CrownEventGDEData
        {
            get
            {
                return _CrownEventGDEData;
            }
            set
            {
                _CrownEventGDEData = value;
            }
        }
        
        /// <summary>
        /// Writes no keys, not even CrownEventGDEData.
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
