// The shared debug screen controller: everything comes from the generated BaseDebugUIControllerBase.
namespace Welravia
{
    public class BaseDebugUIController : BaseDebugUIControllerBase
    {
    }
}
