/*
 * Asks every sequence trigger to test its condition and run its sequence.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct RunSequenceTriggerCommand : IJSonSerializable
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
