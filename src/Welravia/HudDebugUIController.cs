/*
 * Sets up the HUD debug UI by passing the view model straight to the base initialization.
 */
using uFrame.MVVM;
namespace Welravia
{
}
namespace Welravia
{
    public class HudDebugUIController : HudDebugUIControllerBase
    {
        public HudDebugUIController()
        {
        }
        public override void InitializeHudDebugUI(HudDebugUIViewModel viewModel)
        {
            base.InitializeHudDebugUI(viewModel);
        }
    }
}
