/*
 * uFrame MVVM view-model command whose only payload is an achievement name in a plain get/set
 * property.
 */
using UnityEngine;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM;

namespace Welravia
{
	public class LockWelraviaAchievementCommand : ViewModelCommand
	{

        private string _AchievementName;
              public string AchievementName { get { return _AchievementName; } set { _AchievementName = value; } }
    }
}
