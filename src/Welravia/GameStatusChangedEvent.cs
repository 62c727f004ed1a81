/*
 * Published by GameManagerService after every status change, with the new and the previous status
 * and, on a return from a popup, the kind of that popup.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct GameStatusChangedEvent : IJSonSerializable
    {
        private GameStatus _Status;
        private GameStatus _PrevStatus;
        private PopupType _PrevPopupType;

        public GameStatus Status { get { return _Status; } set { _Status = value; } }

        public GameStatus PrevStatus { get { return _PrevStatus; } set { _PrevStatus = value; } }

        public PopupType PrevPopupType { get { return _PrevPopupType; } set { _PrevPopupType = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("Status", new JSONData((int)Status));
            json.Add("PrevStatus", new JSONData((int)PrevStatus));
            json.Add("PrevPopupType", new JSONData((int)PrevPopupType));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["Status"] != null) Status = (GameStatus)node["Status"].AsInt;
            if (node["PrevStatus"] != null) PrevStatus = (GameStatus)node["PrevStatus"].AsInt;
            if (node["PrevPopupType"] != null) PrevPopupType = (PopupType)node["PrevPopupType"].AsInt;
        }
    }
}
