/*
 * Asks GameManagerService to return to the status that was current before the last popup opened.
 * PrevPopupType is the kind of popup being closed and is passed on in GameStatusChangedEvent.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct GameStatusChangeToPrevStatusCommand : IJSonSerializable
    {
        private PopupType _PrevPopupType;

        public PopupType PrevPopupType { get { return _PrevPopupType; } set { _PrevPopupType = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("PrevPopupType", new JSONData((int)PrevPopupType));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["PrevPopupType"] != null) PrevPopupType = (PopupType)node["PrevPopupType"].AsInt;
        }
    }
}
