/*
 * Generated base of the portal view, bound to PortalViewModel; the rest comes from BasePortalView.
 */
namespace Welravia
{
    public class PortalViewBase : BasePortalView
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(PortalViewModel); }
        }

        public PortalViewModel Portal
        {
            get { return ((PortalViewModel)(this.ViewModelObject)); }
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
