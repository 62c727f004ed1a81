/*
 * Rebuilds a journal's items from game data after a reset or load.
 */
namespace Welravia
{
    public class ReloadCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
