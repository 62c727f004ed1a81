/*
 * Asks the sound service to clear every music layer.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct ClearAllMusicCommand : IJSonSerializable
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
