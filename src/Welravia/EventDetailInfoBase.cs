/*
 * Generated data of one event (quest, direction or level change) entry: the event's type, number
 * and names, the entry in progress and the number of entries. EventDetailInfo fills it from a
 * quest name and the quest log.
 */
namespace Welravia
{
    using uFrame.MVVM;
    using uFrame.Json;

    public class EventDetailInfoBase : IJSonSerializable
    {
        private EventType _EventType;
        private int _EventNum;
        private int _EntryNum;
        private int _EntrySize;
        private string _MainName;
        private string _FullName;
        private EventProgressType _EventProgressType;

        public EventType EventType { get { return this._EventType; } set { this._EventType = value; } }

        public int EventNum { get { return this._EventNum; } set { this._EventNum = value; } }

        public int EntryNum { get { return this._EntryNum; } set { this._EntryNum = value; } }

        public int EntrySize { get { return this._EntrySize; } set { this._EntrySize = value; } }

        public string MainName { get { return this._MainName; } set { this._MainName = value; } }

        public string FullName { get { return this._FullName; } set { this._FullName = value; } }

        public EventProgressType EventProgressType { get { return this._EventProgressType; } set { this._EventProgressType = value; } }

        public virtual string Serialize()
        {
            JSONClass jsonObject = new JSONClass();
            jsonObject.Add("EventType", new JSONData((int)this.EventType));
            jsonObject.Add("EventNum", new JSONData(this.EventNum));
            jsonObject.Add("EntryNum", new JSONData(this.EntryNum));
            jsonObject.Add("EntrySize", new JSONData(this.EntrySize));
            jsonObject.Add("MainName", new JSONData(this.MainName));
            jsonObject.Add("FullName", new JSONData(this.FullName));
            jsonObject.Add("EventProgressType", new JSONData((int)this.EventProgressType));
            return jsonObject.ToString();
        }

        public virtual void Deserialize(string json)
        {
            JSONNode state = JSON.Parse(json);
            if (state["EventType"] != null) this.EventType = (EventType)state["EventType"].AsInt;
            if (state["EventNum"] != null) this.EventNum = state["EventNum"].AsInt;
            if (state["EntryNum"] != null) this.EntryNum = state["EntryNum"].AsInt;
            if (state["EntrySize"] != null) this.EntrySize = state["EntrySize"].AsInt;
            if (state["MainName"] != null) this.MainName = state["MainName"].AsString;
            if (state["FullName"] != null) this.FullName = state["FullName"].AsString;
            if (state["EventProgressType"] != null) this.EventProgressType = (EventProgressType)state["EventProgressType"].AsInt;
        }
    }
}
