/*
 * Generated controller of BaseIllustItem: keeps the gallery items in the "BaseIllustItem" manager.
 */
namespace Welravia
{
    public class BaseIllustItemControllerBase : uFrame.MVVM.Controller
    {
        [uFrame.IOC.Inject("BaseIllustItem")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseIllustItemViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseIllustItem((BaseIllustItemViewModel)viewModel);
        }

        public virtual BaseIllustItemViewModel CreateBaseIllustItem()
        {
            return (BaseIllustItemViewModel)Create(System.Guid.NewGuid().ToString());
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseIllustItemViewModel(EventAggregator);
        }

        public virtual void InitializeBaseIllustItem(BaseIllustItemViewModel viewModel)
        {
            BaseIllustItemViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseIllustItemViewModelManager.Remove(viewModel);
        }
    }
}
