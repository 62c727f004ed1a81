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

    /// <summary>
    /// Event published as Ready and then Completed around applying dialogue save data, during both
    /// a load and an episode reset. State is stored as its integer value and cast back, so
    /// serialized JSON depends on the enum's numbering staying the same.
    /// </summary>
    public struct LoadGameDataEvent : uFrame.MVVM.IJSonSerializable
    {
        private LoadGameDataEventState _State;

        public LoadGameDataEventState State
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
            State = (LoadGameDataEventState)node["State"].AsInt;
        }
    }

}
