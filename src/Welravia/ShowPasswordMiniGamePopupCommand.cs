/*
 * Shows one hint popup of the password minigame. The close callback is not written to JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct ShowPasswordMiniGamePopupCommand : IJSonSerializable
    {
        private string _hintType;
        private string _gdeKey;
        private System.Action _CloseCallback;

        public string hintType { get { return _hintType; } set { _hintType = value; } }

        public string gdeKey { get { return _gdeKey; } set { _gdeKey = value; } }

        public System.Action CloseCallback { get { return _CloseCallback; } set { _CloseCallback = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("hintType", new JSONData(hintType));
            json.Add("gdeKey", new JSONData(gdeKey));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["hintType"] != null) hintType = node["hintType"].AsString;
            if (node["gdeKey"] != null) gdeKey = node["gdeKey"].AsString;
        }
    }
}
