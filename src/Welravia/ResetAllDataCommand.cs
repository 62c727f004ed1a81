/*
 * Command that asks for every save source to be reset, and DebugMode is passed on to the GDE
 * reset. Serialize writes the flag as a JSON boolean. Deserialize sets it only when the key is
 * present, so a missing key leaves the current value, which is false on a new struct.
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

    public struct ResetAllDataCommand : uFrame.MVVM.IJSonSerializable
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
