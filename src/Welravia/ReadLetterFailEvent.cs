/*
 * Published when the letter minigame's cursor leaves the line.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct ReadLetterFailEvent : IJSonSerializable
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
