/*
 * Holds one boolean, IsActive, which Serialize writes and Deserialize restores using the key
 * "IsActive".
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
    public struct SetFocusingSandWitchBtnActiveCommand : uFrame.MVVM.IJSonSerializable {
        private bool _IsActive;
        
        public bool IsActive {
            get {
                return _IsActive;
            }
            set {
                _IsActive = value;
            }
        }
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            // The value is written even when never assigned, so a default struct serializes with
            // false.
            node.Add("IsActive", new uFrame.Json.JSONData(IsActive));
            return node.ToString();
        }
        public void Deserialize(string json) {
            var node = uFrame.Json.JSON.Parse(json);
            // Without the key, IsActive is not reset and keeps whatever it held before.
            if(node["IsActive"] != null)
            {
                    IsActive = node["IsActive"].AsBool;
            }
        }
    }
}
