namespace Welravia
{
    using UniRx;
    using UniRx.Diagnostics;
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.Serialization;
    using Zenject;

    /// <summary>
    /// Command that resets the dialogue database and the save file. Both flags serialize as JSON
    /// booleans, and each is read only if its key is present. A full reset sends both as false, so
    /// it neither keeps quest flags nor shows the episode message.
    /// </summary>
    public struct ResetGameDataCommand : uFrame.MVVM.IJSonSerializable
    {
        private bool _UseSystemMessage;
        private bool _SavePersistentData;

        public bool UseSystemMessage
        {
            get { return _UseSystemMessage; }
            set { _UseSystemMessage = value; }
        }

        /// <summary>
        /// When true, IsCompletedAtLeastOnce and IsEventUnlocked for every quest item are backed up
        /// before the database reset and restored after the reset state is applied.
        /// </summary>
        public bool SavePersistentData
        {
            get { return _SavePersistentData; }
            set { _SavePersistentData = value; }
        }

        public string Serialize()
        {
            var jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("UseSystemMessage", new uFrame.Json.JSONData(UseSystemMessage));
            jsonObject.Add("SavePersistentData", new uFrame.Json.JSONData(SavePersistentData));
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
            var node = uFrame.Json.JSON.Parse(json);
            if (node["UseSystemMessage"] != null)
            {
                UseSystemMessage = node["UseSystemMessage"].AsBool;
            }
            if (node["SavePersistentData"] != null)
            {
                SavePersistentData = node["SavePersistentData"].AsBool;
            }
        }
    }

}
