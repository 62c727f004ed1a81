/*
 * Generated base of the item view, bound to ItemViewModel; the rest comes from BaseItemView.
 */
namespace Welravia
{
    public class ItemViewBase : BaseItemView
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(ItemViewModel); }
        }

        public ItemViewModel Item
        {
            get { return ((ItemViewModel)(this.ViewModelObject)); }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
