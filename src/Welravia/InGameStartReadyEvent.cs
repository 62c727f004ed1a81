/*
 * Brackets the frame in which play resumes after an event conversation.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct InGameStartReadyEvent : IJSonSerializable
    {
        private InGameStartReadyEventState _State;

        public InGameStartReadyEventState State { get { return _State; } set { _State = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("State", new JSONData((int)State));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["State"] != null) State = (InGameStartReadyEventState)node["State"].AsInt;
        }
    }
}
