/*
 * Carries a single boolean, State, which is written to JSON under the key "State" and read back
 * from the same key.
 */
using Welravia;
using uFrame.IOC;
using UniRx;
using uFrame.Kernel;
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Conventions;
using Bridge;

namespace Welravia
{
    public struct InformGalleryObjectExistCommand : uFrame.MVVM.IJSonSerializable {
        private bool _State;
        
        public bool State {
            get {
                return _State;
            }
            set {
                _State = value;
            }
        }
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            // For example, State true produces an object whose "State" entry is true.
            node.Add("State", new uFrame.Json.JSONData(State));
            return node.ToString();
        }
        public void Deserialize(string json) {
            var node = uFrame.Json.JSON.Parse(json);
            // If the lookup returns null, the current State is kept, and on a freshly created
            // struct that is false.
            if(node["State"] != null)
            {
                    State = node["State"].AsBool;
            }
        }
    }
}
