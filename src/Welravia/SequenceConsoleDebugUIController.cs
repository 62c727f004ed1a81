/*
 * Runs the sequence console debug UI; initialization forwards the view model to the base class and
 * does nothing else.
 */
using uFrame.MVVM;
namespace Welravia
{
}
namespace Welravia
{
    public class SequenceConsoleDebugUIController : SequenceConsoleDebugUIControllerBase
    {
        public SequenceConsoleDebugUIController()
        {
        }
        public override void InitializeSequenceConsoleDebugUI(SequenceConsoleDebugUIViewModel viewModel)
        {
            base.InitializeSequenceConsoleDebugUI(viewModel);
        }
    }
}
