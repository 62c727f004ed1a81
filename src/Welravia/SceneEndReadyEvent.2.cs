/*
 * Empty marker event that the transition service publishes after the level end pair and before
 * requesting the unload.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct SceneEndReadyEvent : IJSonSerializable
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
