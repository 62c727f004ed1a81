/*
 * Loader subclass; Load only runs the base registration of controllers and view model managers.
 */
namespace Welravia
{
    public partial class Jekyll_ObjectSystemLoader : Jekyll_ObjectSystemLoaderBase
    {
        
        public Jekyll_ObjectSystemLoader()
        {
        }
        
        public override void Load()
        {
            base.Load();
        }
    }
}
