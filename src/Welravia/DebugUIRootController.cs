// The debug overlay's root controller: each select command opens its debug screen and closes the other open ones.
namespace Welravia
{
    using System.Linq;

    public class DebugUIRootController : DebugUIRootControllerBase
    {
        // Every debug screen's view model is registered here by BaseDebugUIControllerBase.
        [uFrame.IOC.Inject("BaseDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseDebugUIViewModelManager
        {
            get;
            set;
        }

        public override void SelectLuaConsole(DebugUIRootViewModel viewModel)
        {
            Select<LuaConsoleDebugUIViewModel>(viewModel);
        }

        public override void SelectSequenceConsole(DebugUIRootViewModel viewModel)
        {
            Select<SequenceConsoleDebugUIViewModel>(viewModel);
        }

        public override void SelectConvenience(DebugUIRootViewModel viewModel)
        {
            Select<BaseConvenienceDebugUIViewModel>(viewModel);
        }

        public override void SelectDashBoard(DebugUIRootViewModel viewModel)
        {
            Select<DashBoardDebugUIViewModel>(viewModel);
        }

        public override void SelectData(DebugUIRootViewModel viewModel)
        {
            Select<DataDebugUIViewModel>(viewModel);
        }

        public override void SelectDialogue(DebugUIRootViewModel viewModel)
        {
            Select<DialogueDebugUIViewModel>(viewModel);
        }

        public override void SelectLevelSelection(DebugUIRootViewModel viewModel)
        {
            Select<LevelSelectionDebugUIViewModel>(viewModel);
        }

        // The screens are the root's collection plus every registered one. The chosen kind is
        // shown (its view, if bound, plays Show) and marked active; any other active one is closed.
        private void Select<T>(DebugUIRootViewModel viewModel) where T : BaseDebugUIViewModel
        {
            var screens = viewModel.Collections.Union(BaseDebugUIViewModelManager.OfType<BaseDebugUIViewModel>()).ToList();
            foreach (BaseDebugUIViewModel screen in screens)
            {
                if (screen is T)
                {
                    screen.ExecuteShow();
                    screen.IsActive = true;
                }
                else if (screen.IsActive)
                {
                    screen.ExecuteClose();
                }
            }
        }
    }
}
