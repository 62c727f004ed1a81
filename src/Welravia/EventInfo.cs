/*
 * Takes the event type from the first slash-separated segment of the title.
 */
namespace Welravia {
    public class EventInfo : EventInfoBase {
        public EventInfo(string eventTitle) : base(eventTitle) {
            string[] split = eventTitle.Split('/');
            EventType = MMTools.ConvertStringToEnum<EventType>(split[0]);
        }
    }
}
