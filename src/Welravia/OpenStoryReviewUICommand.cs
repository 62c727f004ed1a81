/*
 * Command for opening the story review screen with no payload: Serialize always returns an empty
 * JSON object and Deserialize ignores its argument.
 */
using GameDataEditor;
using uFrame.MVVM;
using UniRx;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    public struct OpenStoryReviewUICommand : uFrame.MVVM.IJSonSerializable
    {
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
}
