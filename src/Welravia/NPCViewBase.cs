/*
 * Generated base of the NPC view, bound to NPCViewModel; the rest comes from BaseNPCView.
 */
namespace Welravia
{
    public class NPCViewBase : BaseNPCView
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(NPCViewModel); }
        }

        public NPCViewModel NPC
        {
            get { return ((NPCViewModel)(this.ViewModelObject)); }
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
