/*
 * Holds the crown event game data for a HUD display command.
 */
namespace Welravia {
    using UnityEngine;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.Serialization;
    using uFrame.MVVM.ViewModels;
    
    
    public struct ShowCrownEventHUDCommand : uFrame.MVVM.IJSonSerializable {
        
        private GameDataEditor.GDEGame_CrownEventData _CrownEventGDEData;
        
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
            // Returns an empty JSON object because the game data field is not written.
            return jsonObject.ToString();
        }
        
        /// <summary>
        /// Does nothing, so the struct's fields are left as they were.
        /// </summary>
        public void Deserialize(string json) {
        }
    }
}
