/*
 * An event type with no members beyond those it inherits.
 */
namespace Welravia
{
    public class EventConditionDataChangedFromDebugEvent : EventConditionDataChangedFromDebugEventBase
    {
        public EventConditionDataChangedFromDebugEvent()
        {
        }
    }
}
