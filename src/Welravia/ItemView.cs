/*
 * Concrete Item view; its parameterless constructor adds nothing to ItemViewBase.
 */
namespace Welravia
{
    public partial class ItemView : ItemViewBase
    {
        
        public ItemView()
        {
        }
    }
}
