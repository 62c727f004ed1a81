/*
 * Asks GameManagerService to change the game status. NextEventType names the kind of event
 * when the new status is Event.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct GameStatusChangeCommand : IJSonSerializable
    {
        private GameStatus _NextStatus;
        private EventType _NextEventType;

        public GameStatus NextStatus { get { return _NextStatus; } set { _NextStatus = value; } }

        public EventType NextEventType { get { return _NextEventType; } set { _NextEventType = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("NextStatus", new JSONData((int)NextStatus));
            json.Add("NextEventType", new JSONData((int)NextEventType));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["NextStatus"] != null) NextStatus = (GameStatus)node["NextStatus"].AsInt;
            if (node["NextEventType"] != null) NextEventType = (EventType)node["NextEventType"].AsInt;
        }
    }
}
