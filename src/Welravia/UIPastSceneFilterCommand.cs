/*
 * Turns the UI camera's past-scene filter on (Enable) or off, then calls EndCallback.
 * The callback is not written to JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct UIPastSceneFilterCommand : IJSonSerializable
    {
        private bool _Enable;
        private System.Action _EndCallback;

        public bool Enable { get { return _Enable; } set { _Enable = value; } }

        public System.Action EndCallback { get { return _EndCallback; } set { _EndCallback = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("Enable", new JSONData(Enable));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["Enable"] != null) Enable = node["Enable"].AsBool;
        }
    }
}
