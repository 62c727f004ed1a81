/*
 * Item controller whose InitializeItem override simply defers to the base registration.
 */
namespace Welravia
{
    public partial class ItemController : ItemControllerBase
    {
        
        public override void InitializeItem(ItemViewModel viewModel)
        {
            base.InitializeItem(viewModel);
        }
    }
}
