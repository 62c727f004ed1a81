/*
 * Command of BaseGameMessagePiece: frees a game message line (see BaseGameMessagePieceController).
 */
namespace Welravia
{
    public class ResetGameMessagePieceCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
