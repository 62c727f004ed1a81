/*
 * A phase (Start, Cancel, PreEnd, End, PostEnd) of an event conversation, with its event type and
 * the event's info; its conversation type is its event type (ConversationType begins with EventType's
 * names, in the same order). Only the state and the event type are written to JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct ConversationEvent : IJSonSerializable
    {
        private ConversationEventState _State;
        private EventType _EventType;
        private EventInfo _EventInfo;

        public ConversationEventState State { get { return _State; } set { _State = value; } }

        public EventType EventType { get { return _EventType; } set { _EventType = value; } }

        public ConversationType ConversationType { get { return (ConversationType)EventType; } }

        public EventInfo EventInfo { get { return _EventInfo; } set { _EventInfo = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("State", new JSONData((int)State));
            json.Add("EventType", new JSONData((int)EventType));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["State"] != null) State = (ConversationEventState)node["State"].AsInt;
            if (node["EventType"] != null) EventType = (EventType)node["EventType"].AsInt;
        }
    }
}
