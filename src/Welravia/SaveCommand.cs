/*
 * Writes a journal's items back to game data.
 */
namespace Welravia
{
    public class SaveCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
