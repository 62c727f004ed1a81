/*
 * Generated base of the loading scene root view, bound to LoadingSceneRootViewModel; the loading
 * steps are BaseLoadingSceneRootView's.
 */
namespace Welravia
{
    public class LoadingSceneRootViewBase : BaseLoadingSceneRootView
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(LoadingSceneRootViewModel); }
        }

        public LoadingSceneRootViewModel LoadingSceneRoot
        {
            get { return ((LoadingSceneRootViewModel)(this.ViewModelObject)); }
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
