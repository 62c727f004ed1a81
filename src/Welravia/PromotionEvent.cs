/*
 * Carries a promotion event's state and converts it to and from JSON as a single integer field.
 */
namespace Welravia {
    using UnityEngine;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.Serialization;
    using uFrame.MVVM.ViewModels;

    public struct PromotionEvent : uFrame.MVVM.IJSonSerializable {
        
        private PromotionEventState _PromotionEventState;
        
        public PromotionEventState PromotionEventState {
            get {
                return this._PromotionEventState;
            }
            set {
                this._PromotionEventState = value;
            }
        }
        
        public string Serialize() {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            // The state is stored as the enum's integer value under the key that Deserialize
            // reads.
            jsonObject.Add("PromotionEventState", new uFrame.Json.JSONData(((int)(this.PromotionEventState))));
            return jsonObject.ToString();
        }
        
        public void Deserialize(string json) {
            uFrame.Json.JSONNode jobject = uFrame.Json.JSON.Parse(json);
            // Assigns the state on this struct instance only. The int cast accepts any integer
            // without checking that it names a PromotionEventState member.
            this.PromotionEventState = ((PromotionEventState)(jobject["PromotionEventState"].AsInt));
        }
    }
}
