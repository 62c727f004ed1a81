/*
 * Concrete NPC view; its constructor adds nothing to NPCViewBase.
 */
namespace Welravia
{
    public partial class NPCView : NPCViewBase
    {
        
        public NPCView()
        {
        }
    }
}
