/*
 * Generated base of the item view, bound to ItemViewModel; the rest comes from BaseItemView.
 */
namespace Welravia
{
    public class ItemViewBase : BaseItemView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(ItemViewModel); }
        }
    }
}
