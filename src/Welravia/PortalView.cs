/*
 * Concrete Portal view; its constructor adds nothing to PortalViewBase.
 */
namespace Welravia
{
    public partial class PortalView : PortalViewBase
    {
        
        public PortalView()
        {
        }
    }
}
