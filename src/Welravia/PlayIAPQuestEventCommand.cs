/*
 * Starts a purchasable side quest by its main name.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct PlayIAPQuestEventCommand : IJSonSerializable
    {
        private string _IAPQuestEventMainName;

        public string IAPQuestEventMainName { get { return _IAPQuestEventMainName; } set { _IAPQuestEventMainName = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("IAPQuestEventMainName", new JSONData(IAPQuestEventMainName));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["IAPQuestEventMainName"] != null) IAPQuestEventMainName = node["IAPQuestEventMainName"].AsString;
        }
    }
}
