/*
 * Every main menu screen joins the root's Screens when its view model is made and leaves it when
 * the view model is disposed, so the root view can show the screen of the current type.
 */
namespace Welravia
{
    public partial class SubMainMenuScreenController : SubMainMenuScreenControllerBase
    {
        public override void InitializeSubMainMenuScreen(SubMainMenuScreenViewModel viewModel)
        {
            base.InitializeSubMainMenuScreen(viewModel);
            if (!MainMenuRoot.Screens.Contains(viewModel))
            {
                MainMenuRoot.Screens.Add(viewModel);
            }
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            MainMenuRoot.Screens.Remove(viewModel as SubMainMenuScreenViewModel);
        }
    }
}
