namespace Welravia
{
    using uFrame.Kernel;

    public class PatchServiceBase : uFrame.Kernel.SystemServiceMonoBehavior
    {
        public PatchServiceBase()
        {
        }
        
        public override void Setup()
        {
 	        base.Setup();
	        
        }
    }
}
