/*
 * Generated controller of BaseUI: binds Show, Hide, Hidden and Close of each view model to overridable hooks and
 * keeps the view models in the "BaseUI" manager.
 */
namespace Welravia
{
    public class BaseUIControllerBase : uFrame.MVVM.Controller
    {
        [uFrame.IOC.Inject("BaseUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseUIViewModelManager { get; set; }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBaseUI((BaseUIViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new BaseUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseUI(BaseUIViewModel viewModel)
        {
            viewModel.Show.Action = new System.Action<ShowCommand>(this.ShowHandler);
            viewModel.Hide.Action = new System.Action<HideCommand>(this.HideHandler);
            viewModel.Hidden.Action = new System.Action<HiddenCommand>(this.HiddenHandler);
            viewModel.Close.Action = new System.Action<CloseCommand>(this.CloseHandler);
            BaseUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BaseUIViewModelManager.Remove(viewModel);
        }

        public virtual void Show(BaseUIViewModel viewModel)
        {
        }

        public virtual void ShowHandler(ShowCommand command)
        {
            this.Show(command.Sender as BaseUIViewModel);
        }

        public virtual void Hide(BaseUIViewModel viewModel)
        {
        }

        public virtual void HideHandler(HideCommand command)
        {
            this.Hide(command.Sender as BaseUIViewModel);
        }

        public virtual void Hidden(BaseUIViewModel viewModel)
        {
        }

        public virtual void HiddenHandler(HiddenCommand command)
        {
            this.Hidden(command.Sender as BaseUIViewModel);
        }

        public virtual void Close(BaseUIViewModel viewModel)
        {
        }

        public virtual void CloseHandler(CloseCommand command)
        {
            this.Close(command.Sender as BaseUIViewModel);
        }
    }
}
