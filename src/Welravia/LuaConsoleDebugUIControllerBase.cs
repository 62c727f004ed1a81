// Generated half of the Lua console debug screen controller (uFrame MVVM): keeps its view models in the injected "LuaConsoleDebugUI" manager from initialization to disposal.
namespace Welravia
{
    using System.Linq;

    public class LuaConsoleDebugUIControllerBase : BaseDebugUIController
    {
        [uFrame.IOC.Inject("LuaConsoleDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager LuaConsoleDebugUIViewModelManager
        {
            get;
            set;
        }

        public System.Collections.Generic.IEnumerable<LuaConsoleDebugUIViewModel> LuaConsoleDebugUIViewModels
        {
            get { return LuaConsoleDebugUIViewModelManager.OfType<LuaConsoleDebugUIViewModel>(); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeLuaConsoleDebugUI((LuaConsoleDebugUIViewModel)viewModel);
        }

        public virtual LuaConsoleDebugUIViewModel CreateLuaConsoleDebugUI()
        {
            return (LuaConsoleDebugUIViewModel)Create(System.Guid.NewGuid().ToString());
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new LuaConsoleDebugUIViewModel(EventAggregator);
        }

        public virtual void InitializeLuaConsoleDebugUI(LuaConsoleDebugUIViewModel viewModel)
        {
            LuaConsoleDebugUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            LuaConsoleDebugUIViewModelManager.Remove(viewModel);
        }
    }
}
