/*
 * Generated base of the logo-only intro view. It binds to the intro system's IntroRootViewModel,
 * the intro's one element.
 */
namespace Welravia
{
    public class IntroSceneRootViewBase : uFrame.MVVM.Views.ViewBase
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(IntroRootViewModel); }
        }

        public IntroRootViewModel IntroRoot
        {
            get { return ((IntroRootViewModel)(this.ViewModelObject)); }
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
