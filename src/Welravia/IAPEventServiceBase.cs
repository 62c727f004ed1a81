/*
 * Generated base of IAPEventService; the service subscribes its commands itself in Setup.
 */
using uFrame.Kernel;

namespace Welravia
{
    public class IAPEventServiceBase : SystemServiceMonoBehavior
    {
    }
}
