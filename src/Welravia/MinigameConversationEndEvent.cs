/*
 * Published when a minigame's conversation ends.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct MinigameConversationEndEvent : IJSonSerializable
    {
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
