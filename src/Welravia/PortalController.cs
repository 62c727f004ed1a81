/*
 * Portal controller whose InitializePortal override only forwards to the base registration.
 */
namespace Welravia
{
    public partial class PortalController : PortalControllerBase
    {
        
        public override void InitializePortal(PortalViewModel viewModel)
        {
            base.InitializePortal(viewModel);
        }
    }
}
