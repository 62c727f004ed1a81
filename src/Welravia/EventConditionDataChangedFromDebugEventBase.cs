/*
 * Carries an event condition type and its detail info as a payload for event handlers. Both
 * properties just read and write their backing fields. Serialize and Deserialize carry only the
 * condition type through JSON.
 */
using System;
using uFrame.Json;
using uFrame.MVVM;
namespace Welravia
{
    /// <summary>
    /// Object passed to a game event handler
    /// </summary>
    public class EventConditionDataChangedFromDebugEventBase : IJSonSerializable
    {
        private EventConditionType _EventConditionType;
        private EventDetailInfo _EventDetailInfo;
        public EventConditionType EventConditionType
        {
            get
            {
                return this._EventConditionType;
            }
            set
            {
                this._EventConditionType = value;
            }
        }
        public EventDetailInfo EventDetailInfo
        {
            get
            {
                return this._EventDetailInfo;
            }
            set
            {
                this._EventDetailInfo = value;
            }
        }
        public virtual string Serialize()
        {
            var n = new uFrame.Json.JSONClass();
            // The enum is stored as its integer value, so renumbering the enum's members changes
            // what stored JSON means.
            n.Add("EventConditionType", new uFrame.Json.JSONData(((int)(this.EventConditionType))));
            return n.ToString();
        }
        public virtual void Deserialize(string json)
        {
            var n = uFrame.Json.JSON.Parse(json);
            // Reads the integer back and casts it to the enum; EventDetailInfo is left as it was.
            this.EventConditionType = ((Welravia.EventConditionType)(n["EventConditionType"].AsInt));
        }
    }
}
