/*
 * Tells the minigame UI that the current minigame was won.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct FinishMinigameCommand : IJSonSerializable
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
