/*
 * Selects a map piece, moving the player to its level group.
 */
namespace Welravia
{
    public class SelectMapPieceCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
