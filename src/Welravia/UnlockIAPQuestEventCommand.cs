/*
 * Unlocks a purchasable side quest; ByDebugUI skips the popup that announces it.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct UnlockIAPQuestEventCommand : IJSonSerializable
    {
        private string _QuestMainName;
        private bool _ByDebugUI;

        public string QuestMainName { get { return _QuestMainName; } set { _QuestMainName = value; } }

        public bool ByDebugUI { get { return _ByDebugUI; } set { _ByDebugUI = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("QuestMainName", new JSONData(QuestMainName));
            json.Add("ByDebugUI", new JSONData(ByDebugUI));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["QuestMainName"] != null) QuestMainName = node["QuestMainName"].AsString;
            if (node["ByDebugUI"] != null) ByDebugUI = node["ByDebugUI"].AsBool;
        }
    }
}
