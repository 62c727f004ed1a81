/*
 * Starts the event (quest, direction, level change, gallery) or conversation a trigger found.
 * NoPopup skips the quest popup. The infos are object references and are not written to JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct StartEventCommand : IJSonSerializable
    {
        private EventInfo _EventInfo;
        private ConversationInfo _ConversationInfo;
        private bool _NoPopup;

        public EventInfo EventInfo { get { return _EventInfo; } set { _EventInfo = value; } }

        public ConversationInfo ConversationInfo { get { return _ConversationInfo; } set { _ConversationInfo = value; } }

        public bool NoPopup { get { return _NoPopup; } set { _NoPopup = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("NoPopup", new JSONData(NoPopup));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["NoPopup"] != null) NoPopup = node["NoPopup"].AsBool;
        }
    }
}
