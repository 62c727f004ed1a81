/*
 * Payload-free command: Serialize yields an empty JSON object and Deserialize does nothing with
 * its input.
 */
using uFrame.MVVM;
using uFrame.Json;
namespace Welravia
{
    public struct OpenOptionUICommand : IJSonSerializable
    {
        public string Serialize()
        {
            var jsonClass = new JSONClass();
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
}
