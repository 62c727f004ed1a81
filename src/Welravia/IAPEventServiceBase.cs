/*
 * Generated base of IAPEventService; the service subscribes its commands itself in Setup.
 */
using uFrame.Kernel;
using UniRx;

namespace Welravia
{
    public class IAPEventServiceBase : SystemServiceMonoBehavior
    {
        public override void Setup()
        {
            base.Setup();
        }
    }
}
