/*
 * Reads the character journal's unlocked entries from game data.
 */
namespace Welravia
{
    public class LoadCharacterJournalGameDataCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
