/*
 * Loads a journal's items from game data into its view model.
 */
namespace Welravia
{
    public class LoadCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
