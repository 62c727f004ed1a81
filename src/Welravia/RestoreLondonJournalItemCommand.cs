/*
 * Restores the London journal items' unlocked state from game data.
 */
namespace Welravia
{
    public class RestoreLondonJournalItemCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
