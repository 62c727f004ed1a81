/*
 * Starts a minigame's conversation. The info is an object reference and is not written to JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct StartMinigameConversationCommand : IJSonSerializable
    {
        private ConversationInfo _ConversationInfo;

        public ConversationInfo ConversationInfo { get { return _ConversationInfo; } set { _ConversationInfo = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            return json.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
}
