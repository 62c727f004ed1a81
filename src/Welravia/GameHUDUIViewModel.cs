/*
 * Generated view model of the game HUD: the ShowDirectly command.
 */

namespace Welravia
{
    public class GameHUDUIViewModelBase : BaseUIViewModel
    {
        private uFrame.MVVM.ViewModels.Signal<ShowDirectlyCommand> _ShowDirectly;

        public GameHUDUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.Signal<ShowDirectlyCommand> ShowDirectly
        {
            get { return _ShowDirectly; }
            set { _ShowDirectly = value; }
        }

        public override void Bind()
        {
            base.Bind();
            ShowDirectly = new uFrame.MVVM.ViewModels.Signal<ShowDirectlyCommand>(this);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("ShowDirectly", ShowDirectly) { ParameterType = typeof(void) });
        }
    }

    public class GameHUDUIViewModel : GameHUDUIViewModelBase
    {
        public GameHUDUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
