/*
 * A phase (Start, Cancel, PreEnd, End, PostEnd) of an event conversation, with its event type and
 * the event's info. Only the state and the types are written to JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct ConversationEvent : IJSonSerializable
    {
        private ConversationEventState _State;
        private EventType _EventType;
        private ConversationType _ConversationType;
        private EventInfo _EventInfo;

        public ConversationEventState State { get { return _State; } set { _State = value; } }

        public EventType EventType { get { return _EventType; } set { _EventType = value; } }

        public ConversationType ConversationType { get { return _ConversationType; } set { _ConversationType = value; } }

        public EventInfo EventInfo { get { return _EventInfo; } set { _EventInfo = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("State", new JSONData((int)State));
            json.Add("EventType", new JSONData((int)EventType));
            json.Add("ConversationType", new JSONData((int)ConversationType));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["State"] != null) State = (ConversationEventState)node["State"].AsInt;
            if (node["EventType"] != null) EventType = (EventType)node["EventType"].AsInt;
            if (node["ConversationType"] != null) ConversationType = (ConversationType)node["ConversationType"].AsInt;
        }
    }
}
