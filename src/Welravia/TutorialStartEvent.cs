/*
 * Published when a tutorial starts; the player loses control.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct TutorialStartEvent : IJSonSerializable
    {
        public string Serialize()
        {
            var json = new JSONClass();
            return json.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
}
