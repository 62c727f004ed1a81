/*
 * Carries one string, category, which is stored under the lowercase key "category" when serialized
 * and read back from that key.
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
    public struct OpenTutorialCommand : uFrame.MVVM.IJSonSerializable {
        private string _category;
        
        public string category {
            get {
                return _category;
            }
            set {
                _category = value;
            }
        }
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            // Key case matters here, because it must match the lowercase key that Deserialize
            // looks up.
            node.Add("category", new uFrame.Json.JSONData(category));
            return node.ToString();
        }
        public void Deserialize(string json) {
            var node = uFrame.Json.JSON.Parse(json);
            // A null lookup leaves category as it was.
            if(node["category"] != null)
            {
                    category = node["category"].AsString;
            }
        }
    }
}
