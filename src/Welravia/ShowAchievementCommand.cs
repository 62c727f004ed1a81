/*
 * A field-less command: its JSON form is always an empty object, and Deserialize ignores the
 * string it is given.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.Kernel;
namespace Welravia
{
    public struct ShowAchievementCommand : uFrame.MVVM.IJSonSerializable
    {
        public string Serialize()
        {
            var rootObject = new uFrame.Json.JSONClass();
            return rootObject.ToString();
        }
        
        public void Deserialize(string json)
        {
        }
    }
}
