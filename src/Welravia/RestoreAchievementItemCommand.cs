/*
 * Restores the achievement items' unlocked state from game data.
 */
namespace Welravia
{
    public class RestoreAchievementItemCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
