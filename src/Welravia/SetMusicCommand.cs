/*
 * Asks the sound service to put a play point's music on a layer; it is heard at the next refresh.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct SetMusicCommand : IJSonSerializable
    {
        private string _PlayPoint;
        private SoundLayer _SoundLayer;

        public string PlayPoint { get { return _PlayPoint; } set { _PlayPoint = value; } }

        public SoundLayer SoundLayer { get { return _SoundLayer; } set { _SoundLayer = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("PlayPoint", new JSONData(PlayPoint));
            json.Add("SoundLayer", new JSONData((int)SoundLayer));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["PlayPoint"] != null) PlayPoint = node["PlayPoint"].AsString;
            if (node["SoundLayer"] != null) SoundLayer = (SoundLayer)node["SoundLayer"].AsInt;
        }
    }
}
