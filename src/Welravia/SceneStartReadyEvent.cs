/*
 * Empty marker event: its JSON form is an empty object, and Deserialize ignores its input.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct SceneStartReadyEvent : IJSonSerializable
    {
        public string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
}
