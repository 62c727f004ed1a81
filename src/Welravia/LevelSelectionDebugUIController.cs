/*
 * Handles the level selection debug UI; it overrides initialization only to call the base version,
 * with no added behaviour.
 */
using uFrame.MVVM;
namespace Welravia
{
}
namespace Welravia
{
    public class LevelSelectionDebugUIController : LevelSelectionDebugUIControllerBase
    {
        public LevelSelectionDebugUIController()
        {
        }
        public override void InitializeLevelSelectionDebugUI(LevelSelectionDebugUIViewModel viewModel)
        {
            base.InitializeLevelSelectionDebugUI(viewModel);
        }
    }
}
