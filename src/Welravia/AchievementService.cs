/*
 * Achievement service whose Setup adds nothing beyond the base class setup.
 */
namespace Welravia
{
    using uFrame.Kernel;

    public class AchievementService : AchievementServiceBase
    {
        public AchievementService()
        {
        }
        
        public override void Setup()
        {
 	        base.Setup();
        }
    }
}
