/*
 * Generated view base of a main menu screen: a BaseUIView bound to a SubMainMenuScreenViewModel.
 */
namespace Welravia
{
    public class SubMainMenuScreenViewBase : BaseUIView
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(SubMainMenuScreenViewModel); }
        }

        public SubMainMenuScreenViewModel SubMainMenuScreen
        {
            get { return ((SubMainMenuScreenViewModel)(this.ViewModelObject)); }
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
