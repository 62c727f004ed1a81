/*
 * Writes the quest journal items' state to game data.
 */
namespace Welravia
{
    public class SetQuestJournalItemSaveDataCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
