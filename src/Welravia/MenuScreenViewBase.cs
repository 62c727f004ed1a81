/*
 * Generated view base of the main menu's first screen, bound to MenuScreenViewModel.
 */
namespace Welravia
{
    public class MenuScreenViewBase : SubMainMenuScreenView
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(MenuScreenViewModel); }
        }

        public MenuScreenViewModel MenuScreen
        {
            get { return ((MenuScreenViewModel)(this.ViewModelObject)); }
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
