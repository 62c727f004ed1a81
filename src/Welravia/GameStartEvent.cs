/*
 * Published when the player leaves the main menu for the game.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct GameStartEvent : IJSonSerializable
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
