/*
 * Bundles five values (integers Goal and MinigameNumber, a MinigameCategory, a float Timer and a
 * Password string) and round-trips them through JSON under their property names.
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
    public struct StartMinigameCommand : uFrame.MVVM.IJSonSerializable {
        private int _Goal;
        private MinigameCategory _MinigameCategory;
        private float _Timer;
        private int _MinigameNumber;
        private string _Password;
        
        public int Goal {
            get {
                return _Goal;
            }
            set {
                _Goal = value;
            }
        }
        public MinigameCategory MinigameCategory {
            get {
                return _MinigameCategory;
            }
            set {
                _MinigameCategory = value;
            }
        }
        public float Timer {
            get {
                return _Timer;
            }
            set {
                _Timer = value;
            }
        }
        public int MinigameNumber {
            get {
                return _MinigameNumber;
            }
            set {
                _MinigameNumber = value;
            }
        }
        public string Password {
            get {
                return _Password;
            }
            set {
                _Password = value;
            }
        }
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            node.Add("Goal", new uFrame.Json.JSONData(Goal));
            // MinigameCategory is stored as its underlying integer, while the other four values
            // keep their own JSON types.
            node.Add("MinigameCategory", new uFrame.Json.JSONData((int)MinigameCategory));
            node.Add("Timer", new uFrame.Json.JSONData(Timer));
            node.Add("MinigameNumber", new uFrame.Json.JSONData(MinigameNumber));
            // For example, Goal 3, Timer 45.5 and MinigameNumber 2 appear as entries 3, 45.5 and 2
            // under those keys.
            node.Add("Password", new uFrame.Json.JSONData(Password));
            return node.ToString();
        }
        public void Deserialize(string json) {
            var node = uFrame.Json.JSON.Parse(json);
            // Each guarded field keeps its previous value when its key is missing, so partial JSON
            // updates only the keys it contains.
            if(node["Goal"] != null)
            {
                    Goal = node["Goal"].AsInt;
            }
            // MinigameCategory is the only value assigned without a presence check, so it is
            // always overwritten by whatever AsInt yields for the lookup, then cast to the enum.
            MinigameCategory = (MinigameCategory)node["MinigameCategory"].AsInt;
            if(node["Timer"] != null)
            {
                    Timer = node["Timer"].AsFloat;
            }
            if(node["MinigameNumber"] != null)
            {
                    MinigameNumber = node["MinigameNumber"].AsInt;
            }
            if(node["Password"] != null)
            {
                    Password = node["Password"].AsString;
            }
        }
    }
}
