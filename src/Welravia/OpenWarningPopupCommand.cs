/*
 * Opens the trigger warning popup of the intro.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct OpenWarningPopupCommand : IJSonSerializable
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
