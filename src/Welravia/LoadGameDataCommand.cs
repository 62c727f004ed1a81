/*
 * Command with no fields whose handler applies the dialogue save data and refreshes the last saved
 * quest and direction. It serializes to an empty JSON object and ignores input.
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

    public struct LoadGameDataCommand : uFrame.MVVM.IJSonSerializable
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
