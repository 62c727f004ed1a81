// Generated half of the debug overlay's root controller (uFrame MVVM): routes the root's seven select commands to overridable hooks and keeps the roots in the injected "DebugUIRoot" manager.
namespace Welravia
{
    public class DebugUIRootControllerBase : uFrame.MVVM.Controller
    {
        [uFrame.IOC.Inject("DebugUIRoot")]
        public uFrame.MVVM.ViewModels.IViewModelManager DebugUIRootViewModelManager
        {
            get;
            set;
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeDebugUIRoot((DebugUIRootViewModel)viewModel);
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new DebugUIRootViewModel(EventAggregator);
        }

        // Every command is bound before Add, so the root is usable as soon as it is registered.
        public virtual void InitializeDebugUIRoot(DebugUIRootViewModel viewModel)
        {
            viewModel.SelectLuaConsole.Action = new System.Action<SelectLuaConsoleCommand>(this.SelectLuaConsoleHandler);
            viewModel.SelectSequenceConsole.Action = new System.Action<SelectSequenceConsoleCommand>(this.SelectSequenceConsoleHandler);
            viewModel.SelectConvenience.Action = new System.Action<SelectConvenienceCommand>(this.SelectConvenienceHandler);
            viewModel.SelectDashBoard.Action = new System.Action<SelectDashBoardCommand>(this.SelectDashBoardHandler);
            viewModel.SelectData.Action = new System.Action<SelectDataCommand>(this.SelectDataHandler);
            viewModel.SelectDialogue.Action = new System.Action<SelectDialogueCommand>(this.SelectDialogueHandler);
            viewModel.SelectLevelSelection.Action = new System.Action<SelectLevelSelectionCommand>(this.SelectLevelSelectionHandler);
            DebugUIRootViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            DebugUIRootViewModelManager.Remove(viewModel);
        }

        public virtual void SelectLuaConsole(DebugUIRootViewModel viewModel)
        {
        }

        public virtual void SelectLuaConsoleHandler(SelectLuaConsoleCommand command)
        {
            this.SelectLuaConsole(command.Sender as DebugUIRootViewModel);
        }

        public virtual void SelectSequenceConsole(DebugUIRootViewModel viewModel)
        {
        }

        public virtual void SelectSequenceConsoleHandler(SelectSequenceConsoleCommand command)
        {
            this.SelectSequenceConsole(command.Sender as DebugUIRootViewModel);
        }

        public virtual void SelectConvenience(DebugUIRootViewModel viewModel)
        {
        }

        public virtual void SelectConvenienceHandler(SelectConvenienceCommand command)
        {
            this.SelectConvenience(command.Sender as DebugUIRootViewModel);
        }

        public virtual void SelectDashBoard(DebugUIRootViewModel viewModel)
        {
        }

        public virtual void SelectDashBoardHandler(SelectDashBoardCommand command)
        {
            this.SelectDashBoard(command.Sender as DebugUIRootViewModel);
        }

        public virtual void SelectData(DebugUIRootViewModel viewModel)
        {
        }

        public virtual void SelectDataHandler(SelectDataCommand command)
        {
            this.SelectData(command.Sender as DebugUIRootViewModel);
        }

        public virtual void SelectDialogue(DebugUIRootViewModel viewModel)
        {
        }

        public virtual void SelectDialogueHandler(SelectDialogueCommand command)
        {
            this.SelectDialogue(command.Sender as DebugUIRootViewModel);
        }

        public virtual void SelectLevelSelection(DebugUIRootViewModel viewModel)
        {
        }

        public virtual void SelectLevelSelectionHandler(SelectLevelSelectionCommand command)
        {
            this.SelectLevelSelection(command.Sender as DebugUIRootViewModel);
        }
    }
}
