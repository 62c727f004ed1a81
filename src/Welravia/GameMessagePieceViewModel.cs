/*
 * Generated view model of GameMessagePiece; all its members come from BaseGameMessagePiece.
 */

namespace Welravia
{
    public class GameMessagePieceViewModelBase : BaseGameMessagePieceViewModel
    {
        public GameMessagePieceViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class GameMessagePieceViewModel : GameMessagePieceViewModelBase
    {
        public GameMessagePieceViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
