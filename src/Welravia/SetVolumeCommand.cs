/*
 * Asks the sound service to move a mixer channel's volume over a duration.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct SetVolumeCommand : IJSonSerializable
    {
        private string _ChannelName;
        private float _Volume;
        private float _Duration;

        public string ChannelName { get { return _ChannelName; } set { _ChannelName = value; } }

        public float Volume { get { return _Volume; } set { _Volume = value; } }

        public float Duration { get { return _Duration; } set { _Duration = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("ChannelName", new JSONData(ChannelName));
            json.Add("Volume", new JSONData(Volume));
            json.Add("Duration", new JSONData(Duration));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["ChannelName"] != null) ChannelName = node["ChannelName"].AsString;
            if (node["Volume"] != null) Volume = node["Volume"].AsFloat;
            if (node["Duration"] != null) Duration = node["Duration"].AsFloat;
        }
    }
}
