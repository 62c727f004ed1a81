/*
 * Asks the sound service to play a sound effect by name.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct PlayEffectSoundCommand : IJSonSerializable
    {
        private string _SoundName;

        public string SoundName { get { return _SoundName; } set { _SoundName = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("SoundName", new JSONData(SoundName));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["SoundName"] != null) SoundName = node["SoundName"].AsString;
        }
    }
}
