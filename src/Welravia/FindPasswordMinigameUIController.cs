/*
 * Passes find-password minigame UI initialization to the base class, with no extra behavior added
 * here.
 */
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class FindPasswordMinigameUIController : FindPasswordMinigameUIControllerBase
	{
		public override void InitializeFindPasswordMinigameUI(FindPasswordMinigameUIViewModel viewModel)
		{ 
			base.InitializeFindPasswordMinigameUI(viewModel);
        }
    }
}
