/*
 * Generated base of the ending scene's view, bound to EndingViewModel.
 */
namespace Welravia
{
    public class EndingViewBase : uFrame.MVVM.Views.ViewBase
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(EndingViewModel); }
        }

        public EndingViewModel Ending
        {
            get { return ((EndingViewModel)(this.ViewModelObject)); }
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
