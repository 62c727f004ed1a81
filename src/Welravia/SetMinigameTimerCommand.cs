/*
 * Carries a MinigameCategory and a float Time; Category goes into JSON as its underlying integer
 * and is cast back when read.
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
    public struct SetMinigameTimerCommand : uFrame.MVVM.IJSonSerializable {
        private MinigameCategory _Category;
        private float _Time;
        
        public MinigameCategory Category {
            get {
                return _Category;
            }
            set {
                _Category = value;
            }
        }
        public float Time {
            get {
                return _Time;
            }
            set {
                _Time = value;
            }
        }
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            node.Add("Category", new uFrame.Json.JSONData((int)Category));
            // Time is stored as a float, so for example 30.5 is written as the "Time" entry.
            node.Add("Time", new uFrame.Json.JSONData(Time));
            return node.ToString();
        }
        public void Deserialize(string json) {
            var node = uFrame.Json.JSON.Parse(json);
            // Category is assigned without checking for the key, whereas Time below keeps its
            // value when its key is missing.
            Category = (MinigameCategory)node["Category"].AsInt;
            if(node["Time"] != null)
            {
                    Time = node["Time"].AsFloat;
            }
        }
    }
}
