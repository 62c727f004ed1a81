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
    /// Event that brackets a full reset. Completed is published after GDE data has been saved and
    /// before the confirmation message. State round-trips as its integer value, so the enum's
    /// numbering must not change.
    /// </summary>
    public struct ResetAllDataEvent : uFrame.MVVM.IJSonSerializable
    {
        private ResetAllDataEventState _State;

        public ResetAllDataEventState State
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
            State = (ResetAllDataEventState)node["State"].AsInt;
        }
    }

}
