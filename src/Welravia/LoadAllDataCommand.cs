/*
 * Command with no fields that asks for a full load, GDE data first and then dialogue data. It
 * serializes to an empty JSON object and ignores input.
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

    public struct LoadAllDataCommand : uFrame.MVVM.IJSonSerializable
    {
        public string Serialize()
        {
            var jsonObject = new uFrame.Json.JSONClass();
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }

}
