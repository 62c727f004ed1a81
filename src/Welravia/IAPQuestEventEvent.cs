/*
 * A phase of a purchasable side quest (Start, Start_Success, Cancel, End) with its main name.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct IAPQuestEventEvent : IJSonSerializable
    {
        private string _IAPQuestEventMainName;
        private IAPQuestEventState _State;

        public string IAPQuestEventMainName { get { return _IAPQuestEventMainName; } set { _IAPQuestEventMainName = value; } }

        public IAPQuestEventState State { get { return _State; } set { _State = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("IAPQuestEventMainName", new JSONData(IAPQuestEventMainName));
            json.Add("State", new JSONData((int)State));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["IAPQuestEventMainName"] != null) IAPQuestEventMainName = node["IAPQuestEventMainName"].AsString;
            if (node["State"] != null) State = (IAPQuestEventState)node["State"].AsInt;
        }
    }
}
