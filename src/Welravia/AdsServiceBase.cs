/*
 * Generated base of AdsService: passes each RequestAdsCommand to RequestAdsCommandHandler.
 */
using uFrame.Kernel;
using UniRx;

namespace Welravia
{
    public class AdsServiceBase : SystemServiceMonoBehavior
    {
        public override void Setup()
        {
            base.Setup();
            this.OnEvent<RequestAdsCommand>().Subscribe(RequestAdsCommandHandler);
        }

        public virtual void RequestAdsCommandHandler(RequestAdsCommand data)
        {
        }
    }
}
