/*
 * Runs the dialogue debug UI's setup, which only hands the view model to the base class and adds
 * nothing of its own.
 */
using uFrame.MVVM;
namespace Welravia
{
}
namespace Welravia
{
    public class DialogueDebugUIController : DialogueDebugUIControllerBase
    {
        public DialogueDebugUIController()
        {
        }
        public override void InitializeDialogueDebugUI(DialogueDebugUIViewModel viewModel)
        {
            base.InitializeDialogueDebugUI(viewModel);
        }
    }
}
