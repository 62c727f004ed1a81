/*
 * The main menu's new game choice: the story starts from its beginning.
 */
namespace Welravia
{
    public class SelectNewGameCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
