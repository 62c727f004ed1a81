/*
 * Concrete Player view; its constructor adds nothing to PlayerViewBase.
 */
namespace Welravia
{
    public partial class PlayerView : PlayerViewBase
    {
        
        public PlayerView()
        {
        }
    }
}
