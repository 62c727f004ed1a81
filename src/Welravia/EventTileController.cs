/*
 * Overrides EventTile initialization and only passes the view model on to the base implementation.
 */
namespace Welravia
{
    public partial class EventTileController : EventTileControllerBase
    {
        
        public override void InitializeEventTile(EventTileViewModel viewModel)
        {
            base.InitializeEventTile(viewModel);
        }
    }
}
