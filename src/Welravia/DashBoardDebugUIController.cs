// The dashboard debug screen controller: everything comes from the generated DashBoardDebugUIControllerBase.
namespace Welravia
{
    public class DashBoardDebugUIController : DashBoardDebugUIControllerBase
    {
    }
}
