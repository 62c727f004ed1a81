/*
 * Extends the generated Ending controller; its InitializeEnding override only defers to the base
 * registration.
 */
namespace Welravia
{
    public partial class EndingController : EndingControllerBase
    {
        
        public override void InitializeEnding(EndingViewModel viewModel)
        {
            base.InitializeEnding(viewModel);
        }
    }
}
