/*
 * Generated base of AchievementService; the service handles no command of its own.
 */
using uFrame.Kernel;
using UniRx;

namespace Welravia
{
    public class AchievementServiceBase : SystemServiceMonoBehavior
    {
        public override void Setup()
        {
            base.Setup();
        }
    }
}
