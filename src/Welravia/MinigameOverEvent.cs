/*
 * Published when a minigame is lost; the key names the message to show.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct MinigameOverEvent : IJSonSerializable
    {
        private string _MinigameMessageKey;

        public string MinigameMessageKey { get { return _MinigameMessageKey; } set { _MinigameMessageKey = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("MinigameMessageKey", new JSONData(MinigameMessageKey));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["MinigameMessageKey"] != null) MinigameMessageKey = node["MinigameMessageKey"].AsString;
        }
    }
}
