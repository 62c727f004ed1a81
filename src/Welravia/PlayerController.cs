/*
 * Player controller whose InitializePlayer override only forwards to the base registration.
 */
namespace Welravia
{
    public partial class PlayerController : PlayerControllerBase
    {
        
        public override void InitializePlayer(PlayerViewModel viewModel)
        {
            base.InitializePlayer(viewModel);
        }
    }
}
