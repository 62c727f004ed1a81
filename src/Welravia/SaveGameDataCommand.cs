/*
 * Command that asks for the dialogue save string to be written to file. Its two flags serialize as
 * JSON booleans, and Deserialize reads each one on its own, so JSON holding only one key leaves
 * the other field as it was.
 */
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

    public struct SaveGameDataCommand : uFrame.MVVM.IJSonSerializable
    {
        private bool _ShouldSavePlayerPosition;
        private bool _UseSystemMessage;

        /// <summary>
        /// When true, the handler writes the scene name and player position into Lua before reading
        /// the save string. It defaults to false, which is how the quit-time save publishes it.
        /// </summary>
        public bool ShouldSavePlayerPosition
        {
            get { return _ShouldSavePlayerPosition; }
            set { _ShouldSavePlayerPosition = value; }
        }

        /// <summary>
        /// The save handler only logs this flag.
        /// </summary>
        public bool UseSystemMessage
        {
            get { return _UseSystemMessage; }
            set { _UseSystemMessage = value; }
        }

        public string Serialize()
        {
            var jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("ShouldSavePlayerPosition", new uFrame.Json.JSONData(ShouldSavePlayerPosition));
            jsonObject.Add("UseSystemMessage", new uFrame.Json.JSONData(UseSystemMessage));
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
            var node = uFrame.Json.JSON.Parse(json);
            if (node["ShouldSavePlayerPosition"] != null)
            {
                ShouldSavePlayerPosition = node["ShouldSavePlayerPosition"].AsBool;
            }
            if (node["UseSystemMessage"] != null)
            {
                UseSystemMessage = node["UseSystemMessage"].AsBool;
            }
        }
    }

}
