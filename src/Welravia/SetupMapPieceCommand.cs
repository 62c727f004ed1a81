/*
 * Builds the map's pieces from the level groups.
 */
namespace Welravia
{
    public class SetupMapPieceCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
