/*
 * Holds a ResetGDEDataEventState value and round-trips it through JSON as an integer under the
 * "State" key.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{

    public struct ResetGDEDataEvent : IJSonSerializable
    {
        private ResetGDEDataEventState _State;

        public ResetGDEDataEventState State
        {
            get { return _State; }
            set
            {
                _State = value;
            }
        }

        public string Serialize()
        {
            var jsonEncode = new JSONClass();
            // The enum is stored as its underlying int value.
            jsonEncode.Add("State", new JSONData((int)State));
            return jsonEncode.ToString();
        }

        public void Deserialize(string json)
        {
            var jsonDecode = JSON.Parse(json);
            // Reads the same key back as an int and casts it to the enum.
            State = (ResetGDEDataEventState) jsonDecode["State"].AsInt;
        }
    }
}
