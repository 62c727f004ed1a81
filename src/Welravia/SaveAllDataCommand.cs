/*
 * Command with no fields that triggers a full save. It serializes to an empty JSON object and
 * ignores any input.
 */
namespace Welravia
{
    public struct SaveAllDataCommand : uFrame.MVVM.IJSonSerializable
    {
        public string Serialize()
        {
            var jsonObject = new uFrame.Json.JSONClass();
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }

}
