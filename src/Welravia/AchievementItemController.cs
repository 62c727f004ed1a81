/*
 * Passes achievement item initialization straight to the base class and adds no behavior of its
 * own.
 */
using uFrame.MVVM.ViewModels;
using UniRx;
using UnityEngine;

namespace Welravia
{
	public class AchievementItemController : AchievementItemControllerBase
	{
		public override void InitializeAchievementItem(AchievementItemViewModel viewModel)
		{ 
			base.InitializeAchievementItem(viewModel);
        }
    }
}
