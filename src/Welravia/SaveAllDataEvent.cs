/*
 * Event published as Ready and then Completed around a full save, GDE data and dialogue data
 * alike. State is stored as its integer value and cast back on read, so the enum's numbering must
 * stay fixed.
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

    public struct SaveAllDataEvent : uFrame.MVVM.IJSonSerializable
    {
        private SaveAllDataEventState _State;

        public SaveAllDataEventState State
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
            State = (SaveAllDataEventState)node["State"].AsInt;
        }
    }

}
