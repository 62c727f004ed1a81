/*
 * Base analytics service whose Setup does only the kernel service setup and adds nothing.
 */
namespace Welravia
{
    using uFrame.Kernel;

    public class AnalyticsServiceBase : uFrame.Kernel.SystemServiceMonoBehavior
    {
        public AnalyticsServiceBase()
        {
        }
        
        public override void Setup()
        {
 	        base.Setup();
	        
        }
    }
}
