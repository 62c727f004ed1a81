/*
 * Carries one string, ItemName, which is serialized under the "ItemName" key and restored from
 * that key when it is present.
 */
using UniRx;
using uFrame.Kernel;
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Conventions;
using Bridge;

namespace Welravia
{
    public struct OpenLondonJournalUICommand : uFrame.MVVM.IJSonSerializable {
        private string _ItemName;
        
        public string ItemName {
            get {
                return _ItemName;
            }
            set {
                _ItemName = value;
            }
        }
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            // Written on every call, even if ItemName was never set and is still null.
            node.Add("ItemName", new uFrame.Json.JSONData(ItemName));
            return node.ToString();
        }
        public void Deserialize(string json) {
            var node = uFrame.Json.JSON.Parse(json);
            // A null lookup leaves ItemName unchanged instead of clearing it.
            if(node["ItemName"] != null)
            {
                    ItemName = node["ItemName"].AsString;
            }
        }
    }
}
