/*
 * Analytics record of a hint used on a quest.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct AnalyticsHintUseEvent : IJSonSerializable
    {
        private string _EventID;

        public string EventID { get { return _EventID; } set { _EventID = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("EventID", new JSONData(EventID));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["EventID"] != null) EventID = node["EventID"].AsString;
        }
    }
}
