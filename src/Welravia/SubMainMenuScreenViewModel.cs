/*
 * Generated view model of a main menu screen. It is a BaseUIViewModel (IsActive, Show, Hide,
 * Close...); the main menu root shows the screen whose type is its CurrentScreenType.
 */
namespace Welravia
{
    public class SubMainMenuScreenViewModelBase : BaseUIViewModel
    {
        public SubMainMenuScreenViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public override void Bind()
        {
            base.Bind();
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
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }

    public class SubMainMenuScreenViewModel : SubMainMenuScreenViewModelBase
    {
        public SubMainMenuScreenViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
