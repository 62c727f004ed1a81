/*
 * Adds nothing of its own; fields and JSON handling all come from the base class.
 */
using uFrame.MVVM;
using uFrame.Json;
using UFrame.IGSystem;
using uFrame.Kernel;

namespace Welravia
{
    public class AnalyticsQuestEntryEndEvent : AnalyticsQuestEntryEndEventBase
    {
    }
}
