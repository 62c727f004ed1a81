/*
 * Wraps one string, Message, so it can round-trip through JSON under the "Message" key.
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
    public struct MinigameMessageCommand : uFrame.MVVM.IJSonSerializable {
        private string _Message;
        
        public string Message {
            get {
                return _Message;
            }
            set {
                _Message = value;
            }
        }
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            // Message is written on every call, including when it was never assigned and is still
            // null on a default struct.
            node.Add("Message", new uFrame.Json.JSONData(Message));
            return node.ToString();
        }
        public void Deserialize(string json) {
            var node = uFrame.Json.JSON.Parse(json);
            // A missing key leaves Message unchanged instead of overwriting it, so deserializing
            // into an existing value keeps its prior text.
            if(node["Message"] != null)
            {
                    Message = node["Message"].AsString;
            }
        }
    }
}
