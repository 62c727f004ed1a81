// The convenience debug screen controller: everything comes from the generated BaseConvenienceDebugUIControllerBase.
namespace Welravia
{
    public class BaseConvenienceDebugUIController : BaseConvenienceDebugUIControllerBase
    {
    }
}
