/*
 * Drives the Lua console debug UI, whose initialization hands the view model unchanged to the base
 * implementation.
 */
using uFrame.MVVM;
namespace Welravia
{
}
namespace Welravia
{
    public class LuaConsoleDebugUIController : LuaConsoleDebugUIControllerBase
    {
        public LuaConsoleDebugUIController()
        {
        }
        public override void InitializeLuaConsoleDebugUI(LuaConsoleDebugUIViewModel viewModel)
        {
            base.InitializeLuaConsoleDebugUI(viewModel);
        }
    }
}
