// The data debug screen controller: everything comes from the generated DataDebugUIControllerBase.
namespace Welravia
{
    public class DataDebugUIController : DataDebugUIControllerBase
    {
    }
}
