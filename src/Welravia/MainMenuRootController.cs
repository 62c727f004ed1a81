/*
 * The main menu root starts as the first visit since the game started: the menu screen then shows
 * the title and "tap to start" before its buttons. Starting a game clears the flag.
 */
namespace Welravia
{
    public partial class MainMenuRootController : MainMenuRootControllerBase
    {
        public override void InitializeMainMenuRoot(MainMenuRootViewModel viewModel)
        {
            base.InitializeMainMenuRoot(viewModel);
            viewModel.IsFirstMainMenuSinceLogin = true;
        }
    }
}
