namespace Welravia
{
    using uFrame.Kernel;

    public class AnalyticsService : AnalyticsServiceBase
    {
        public AnalyticsService()
        {
        }
        
        public override void Setup()
        {
 	        base.Setup();
	        
        }
    }
}
