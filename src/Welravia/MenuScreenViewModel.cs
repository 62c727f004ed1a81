/*
 * Generated view model of the main menu's first screen, with the new game and continue commands
 * that MenuScreenController handles.
 */
namespace Welravia
{
    public class MenuScreenViewModelBase : SubMainMenuScreenViewModel
    {
        private uFrame.MVVM.ViewModels.Signal<SelectNewGameCommand> _SelectNewGame;
        private uFrame.MVVM.ViewModels.Signal<SelectContinueCommand> _SelectContinue;

        public MenuScreenViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SelectNewGameCommand> SelectNewGame
        {
            get { return _SelectNewGame; }
            set { _SelectNewGame = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SelectContinueCommand> SelectContinue
        {
            get { return _SelectContinue; }
            set { _SelectContinue = value; }
        }

        public override void Bind()
        {
            base.Bind();
            SelectNewGame = new uFrame.MVVM.ViewModels.Signal<SelectNewGameCommand>(this);
            SelectContinue = new uFrame.MVVM.ViewModels.Signal<SelectContinueCommand>(this);
        }

        public virtual void ExecuteSelectNewGame()
        {
            SelectNewGame.OnNext(new SelectNewGameCommand());
        }

        public virtual void ExecuteSelectContinue()
        {
            SelectContinue.OnNext(new SelectContinueCommand());
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectNewGame", SelectNewGame) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectContinue", SelectContinue) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }

    public class MenuScreenViewModel : MenuScreenViewModelBase
    {
        public MenuScreenViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
