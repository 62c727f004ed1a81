// Generated half of the Lua console debug screen view model (uFrame MVVM); it adds no properties or commands of its own.
namespace Welravia
{
    public class LuaConsoleDebugUIViewModelBase : BaseDebugUIViewModel
    {
        public LuaConsoleDebugUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
