/*
 * Generated data of an event conversation ("Quest/Stranger"): the conversation data of its title
 * plus the event's type and the details of the quest, direction or level change it runs.
 */
namespace Welravia
{
    public class EventInfoBase : ConversationInfo
    {
        private EventType _EventType;
        private EventDetailInfo _QuestInfo;
        private EventDetailInfo _DirectionInfo;
        private EventDetailInfo _LevelChangeInfo;

        public EventInfoBase(string eventTitle) : base(eventTitle)
        {
        }

        public EventType EventType { get { return this._EventType; } set { this._EventType = value; } }

        public EventDetailInfo QuestInfo { get { return this._QuestInfo; } set { this._QuestInfo = value; } }

        public EventDetailInfo DirectionInfo { get { return this._DirectionInfo; } set { this._DirectionInfo = value; } }

        public EventDetailInfo LevelChangeInfo { get { return this._LevelChangeInfo; } set { this._LevelChangeInfo = value; } }
    }
}
