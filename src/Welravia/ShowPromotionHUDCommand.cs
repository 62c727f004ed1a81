/*
 * Carries a reference to one promotion record for the code that shows it on screen. Because this
 * is a struct, copies of a command share the same record object, so changes made through one
 * copy's record are seen by all copies.
 */
using uFrame.MVVM;
using UniRx;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Json;

namespace Welravia
{
    public struct ShowPromotionHUDCommand : IJSonSerializable
    {
        private GameDataEditor.GDEGame_PromotionData _PromotionGDEData;
		
        public GameDataEditor.GDEGame_PromotionData PromotionGDEData
		{
            get
            {
                return this._PromotionGDEData;
			}
			set
            {
                this._PromotionGDEData = value;
			}
		}

        public string Serialize()
		{
			uFrame.Json.JSONClass json = new uFrame.Json.JSONClass();
			return json.ToString();
		}
        
        public void Deserialize(string json)
		{
        }
    }
}
