/*
 * Controller of a game message line (generated base and its hand-written half): reset frees the line.
 */
namespace Welravia
{
    public class BaseGameMessagePieceControllerBase : uFrame.MVVM.Controller
    {
        [uFrame.IOC.Inject("BaseGameMessagePiece")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseGameMessagePieceViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseGameMessagePiece((BaseGameMessagePieceViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseGameMessagePieceViewModel(EventAggregator);
        }

        public virtual void InitializeBaseGameMessagePiece(BaseGameMessagePieceViewModel viewModel)
        {
            viewModel.ResetGameMessagePiece.Action = new System.Action<ResetGameMessagePieceCommand>(this.ResetGameMessagePieceHandler);
            BaseGameMessagePieceViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseGameMessagePieceViewModelManager.Remove(viewModel);
        }

        public virtual void ResetGameMessagePiece(BaseGameMessagePieceViewModel viewModel)
        {
        }

        public virtual void ResetGameMessagePieceHandler(ResetGameMessagePieceCommand command)
        {
            this.ResetGameMessagePiece(command.Sender as BaseGameMessagePieceViewModel);
        }
    }

    public class BaseGameMessagePieceController : BaseGameMessagePieceControllerBase
    {
        public override void ResetGameMessagePiece(BaseGameMessagePieceViewModel viewModel)
        {
            base.ResetGameMessagePiece(viewModel);
            viewModel.IsActive = false;
        }
    }
}
