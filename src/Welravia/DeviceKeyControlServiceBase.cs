/*
 * Generated base of DeviceKeyControlService: passes each UIDepthChangeEvent to UIDepthChangeEventHandler.
 */
using uFrame.Kernel;
using UniRx;

namespace Welravia
{
    public class DeviceKeyControlServiceBase : SystemServiceMonoBehavior
    {
        public override void Setup()
        {
            base.Setup();
            this.OnEvent<UIDepthChangeEvent>().Subscribe(UIDepthChangeEventHandler);
        }

        public virtual void UIDepthChangeEventHandler(UIDepthChangeEvent data)
        {
        }
    }
}
