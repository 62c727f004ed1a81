/*
 * Leaves a purchasable side quest and returns to the main story; IsCanceled tells a cancel from an end.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct ReturnToMainStoryCommand : IJSonSerializable
    {
        private bool _IsCanceled;

        public bool IsCanceled { get { return _IsCanceled; } set { _IsCanceled = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("IsCanceled", new JSONData(IsCanceled));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["IsCanceled"] != null) IsCanceled = node["IsCanceled"].AsBool;
        }
    }
}
