/*
 * The main menu system's loader; it registers what the generated base registers.
 */
namespace Welravia
{
    public class MainMenuSystemLoader : MainMenuSystemLoaderBase
    {
        public override void Load()
        {
            base.Load();
        }
    }
}
