/*
 * Passes game HUD initialization straight to the base class with nothing added.
 */
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class GameHUDUIController : GameHUDUIControllerBase
	{
		public override void InitializeGameHUDUI(GameHUDUIViewModel viewModel)
		{ 
			base.InitializeGameHUDUI(viewModel);
        }
    }
}
