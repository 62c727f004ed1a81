/*
 * Carries a crown event's state together with its game data entry, and converts only the state to
 * and from JSON.
 */
namespace Welravia {
    using UnityEngine;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.Serialization;
    using uFrame.MVVM.ViewModels;
    
    
    public struct CrownEventEvent : uFrame.MVVM.IJSonSerializable {
        
        private CrownEventState _CrownEventState;

        /// <summary>
        /// This field is not part of Serialize or Deserialize, so it never travels through JSON.
        /// After Deserialize it keeps whatever value the struct already held.
        /// </summary>
        private GameDataEditor.GDEGame_CrownEventData _CrownEventGDEData;
        
        public CrownEventState CrownEventState {
            get {
                return this._CrownEventState;
            }
            set {
                this._CrownEventState = value;
            }
        }
        
        public GameDataEditor.GDEGame_CrownEventData CrownEventGDEData {
            get {
                return this._CrownEventGDEData;
            }
            set {
                this._CrownEventGDEData = value;
            }
        }
        
        public string Serialize() {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            // The enum is stored as its integer value under the key that Deserialize reads back.
            jsonObject.Add("CrownEventState", new uFrame.Json.JSONData(((int)(this.CrownEventState))));
            return jsonObject.ToString();
        }
        
        public void Deserialize(string json) {
            uFrame.Json.JSONNode jobject = uFrame.Json.JSON.Parse(json);
            // The cast from int accepts any integer, including ones that name no CrownEventState
            // member, and it assigns to this struct instance only.
            this.CrownEventState = ((CrownEventState)(jobject["CrownEventState"].AsInt));
        }
    }
}
