/*
 * Published when a tutorial ends; the player gets control back.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct TutorialEndEvent : IJSonSerializable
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
