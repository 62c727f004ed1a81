/*
 * Event that LevelManagerView handles by unloading the journal scene; adds nothing to its base.
 */
namespace Welravia
{
    public class ExperimentJournalEndEvent : ExperimentJournalEndEventBase
    {
    }
}
