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
    /// Event that brackets a dialogue save. Completed is published even when the file write was
    /// skipped because nothing changed. State round-trips as its integer value, so the enum's
    /// numbering must stay fixed.
    /// </summary>
    public struct SaveGameDataEvent : uFrame.MVVM.IJSonSerializable
    {
        private SaveGameDataEventState _State;

        public SaveGameDataEventState State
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
            State = (SaveGameDataEventState)node["State"].AsInt;
        }
    }

}
