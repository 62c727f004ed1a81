/*
 * Generated controller of the illustration gallery: binds Load, ResetIllust and UnlockIllust to overridable hooks.
 */
namespace Welravia
{
    public class BaseIllustGalleryUIControllerBase : BasePopupUIController
    {
        [uFrame.IOC.Inject("BaseIllustGalleryUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseIllustGalleryUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseIllustGalleryUI((BaseIllustGalleryUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseIllustGalleryUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseIllustGalleryUI(BaseIllustGalleryUIViewModel viewModel)
        {
            viewModel.Load.Action = new System.Action<LoadCommand>(this.LoadHandler);
            viewModel.ResetIllust.Action = new System.Action<ResetIllustCommand>(this.ResetIllustHandler);
            viewModel.UnlockIllust.Action = new System.Action<UnlockIllustCommand>(this.UnlockIllustHandler);
            BaseIllustGalleryUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseIllustGalleryUIViewModelManager.Remove(viewModel);
        }

        public virtual void Load(BaseIllustGalleryUIViewModel viewModel)
        {
        }

        public virtual void LoadHandler(LoadCommand command)
        {
            this.Load(command.Sender as BaseIllustGalleryUIViewModel);
        }

        public virtual void ResetIllust(BaseIllustGalleryUIViewModel viewModel)
        {
        }

        public virtual void ResetIllustHandler(ResetIllustCommand command)
        {
            this.ResetIllust(command.Sender as BaseIllustGalleryUIViewModel);
        }

        public virtual void UnlockIllust(BaseIllustGalleryUIViewModel viewModel, UnlockIllustCommand arg)
        {
        }

        public virtual void UnlockIllustHandler(UnlockIllustCommand command)
        {
            this.UnlockIllust(command.Sender as BaseIllustGalleryUIViewModel, command);
        }
    }
}
