/*
 * Event published as Ready and then Completed around a full load. Serialize stores State as its
 * integer value and Deserialize casts it back, so saved JSON keeps its meaning only while the
 * enum's numbering stays the same.
 */
namespace Welravia
{
    using UnityEngine;
    using UniRx;
    using UniRx.Diagnostics;
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.Serialization;
    using Zenject;

    public struct LoadAllDataEvent : uFrame.MVVM.IJSonSerializable
    {
        private LoadAllDataEventState _State;

        public LoadAllDataEventState State
        {
            get { return _State; }
            set { _State = value; }
        }

        public string Serialize()
        {
            var jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("State", new uFrame.Json.JSONData((int)State));
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
            var node = uFrame.Json.JSON.Parse(json);
            State = (LoadAllDataEventState)node["State"].AsInt;
        }
    }

}
