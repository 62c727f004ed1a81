/*
 * The main menu's continue choice: the game resumes at the saved scene.
 */
namespace Welravia
{
    public class SelectContinueCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
