/*
 * Carries DebugMode from a full reset to the GDE reset handler. The flag is written as a JSON
 * boolean, and Deserialize applies it only when the key exists, so otherwise the field keeps its
 * value, false on a new struct.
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

    public struct ResetGDEDataCommand : uFrame.MVVM.IJSonSerializable
    {
        private bool _DebugMode;

        public bool DebugMode
        {
            get { return _DebugMode; }
            set { _DebugMode = value; }
        }

        public string Serialize()
        {
            var jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("DebugMode", new uFrame.Json.JSONData(DebugMode));
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
            var node = uFrame.Json.JSON.Parse(json);
            if (node["DebugMode"] != null)
            {
                DebugMode = node["DebugMode"].AsBool;
            }
        }
    }

}
