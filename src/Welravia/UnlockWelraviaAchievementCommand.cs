/*
 * Unlocks an achievement by name.
 */
namespace Welravia
{
    public class UnlockWelraviaAchievementCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
        private string _AchievementName;

        public string AchievementName { get { return _AchievementName; } set { _AchievementName = value; } }
    }
}
