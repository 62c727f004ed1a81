/*
 * Asks the sound service to clear one music layer.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct ClearMusicCommand : IJSonSerializable
    {
        private SoundLayer _SoundLayer;

        public SoundLayer SoundLayer { get { return _SoundLayer; } set { _SoundLayer = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("SoundLayer", new JSONData((int)SoundLayer));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["SoundLayer"] != null) SoundLayer = (SoundLayer)node["SoundLayer"].AsInt;
        }
    }
}
