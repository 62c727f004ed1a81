/*
 * Asks the event services to pick the first valid conversation of a trigger's list and store it
 * in the trigger (Sender). The sender is an object reference and is not written to JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct FindValidConversationCommand : IJSonSerializable
    {
        private string _AvailableConversationList;
        private IConversationTrigger _Sender;

        public string AvailableConversationList { get { return _AvailableConversationList; } set { _AvailableConversationList = value; } }

        public IConversationTrigger Sender { get { return _Sender; } set { _Sender = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("AvailableConversationList", new JSONData(AvailableConversationList));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["AvailableConversationList"] != null) AvailableConversationList = node["AvailableConversationList"].AsString;
        }
    }
}
