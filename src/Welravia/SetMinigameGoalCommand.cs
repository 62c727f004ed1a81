/*
 * Carries a MinigameGoalType and an integer Value; the enum is stored in JSON as its underlying
 * integer and cast back on read.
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
    public struct SetMinigameGoalCommand : uFrame.MVVM.IJSonSerializable {
        private MinigameGoalType _ControlCommand;
        private int _Value;
        
        public MinigameGoalType ControlCommand {
            get {
                return _ControlCommand;
            }
            set {
                _ControlCommand = value;
            }
        }
        public int Value {
            get {
                return _Value;
            }
            set {
                _Value = value;
            }
        }
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            // Because the enum is written as an int, a member with underlying value 2 together
            // with Value 5 serializes to entries 2 and 5 under their keys.
            node.Add("ControlCommand", new uFrame.Json.JSONData((int)ControlCommand));
            node.Add("Value", new uFrame.Json.JSONData(Value));
            return node.ToString();
        }
        public void Deserialize(string json) {
            var node = uFrame.Json.JSON.Parse(json);
            // Unlike Value, ControlCommand is read without a presence check, so it is assigned
            // whatever AsInt yields for the lookup.
            ControlCommand = (MinigameGoalType)node["ControlCommand"].AsInt;
            if(node["Value"] != null)
            {
                    Value = node["Value"].AsInt;
            }
        }
    }
}
