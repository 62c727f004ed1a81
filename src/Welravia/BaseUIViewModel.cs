/*
 * Generated view model of BaseUI, the root of every screen and popup: the active flag, the binding-finished flag
 * and the Show, Hide, Hidden and Close commands that BaseUIController handles.
 */

namespace Welravia
{
    public class BaseUIViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<bool> _IsActiveProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsUFrameBindingFinishedProperty;
        private uFrame.MVVM.ViewModels.Signal<ShowCommand> _Show;
        private uFrame.MVVM.ViewModels.Signal<HideCommand> _Hide;
        private uFrame.MVVM.ViewModels.Signal<HiddenCommand> _Hidden;
        private uFrame.MVVM.ViewModels.Signal<CloseCommand> _Close;

        public BaseUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsActiveProperty
        {
            get { return _IsActiveProperty; }
            set { _IsActiveProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsUFrameBindingFinishedProperty
        {
            get { return _IsUFrameBindingFinishedProperty; }
            set { _IsUFrameBindingFinishedProperty = value; }
        }

        public virtual bool IsActive
        {
            get { return IsActiveProperty.Value; }
            set { IsActiveProperty.Value = value; }
        }

        public virtual bool IsUFrameBindingFinished
        {
            get { return IsUFrameBindingFinishedProperty.Value; }
            set { IsUFrameBindingFinishedProperty.Value = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<ShowCommand> Show
        {
            get { return _Show; }
            set { _Show = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<HideCommand> Hide
        {
            get { return _Hide; }
            set { _Hide = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<HiddenCommand> Hidden
        {
            get { return _Hidden; }
            set { _Hidden = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<CloseCommand> Close
        {
            get { return _Close; }
            set { _Close = value; }
        }

        public override void Bind()
        {
            base.Bind();
            Show = new uFrame.MVVM.ViewModels.Signal<ShowCommand>(this);
            Hide = new uFrame.MVVM.ViewModels.Signal<HideCommand>(this);
            Hidden = new uFrame.MVVM.ViewModels.Signal<HiddenCommand>(this);
            Close = new uFrame.MVVM.ViewModels.Signal<CloseCommand>(this);
            _IsActiveProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsActive");
            _IsUFrameBindingFinishedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsUFrameBindingFinished");
        }

        public virtual void ExecuteShow()
        {
            Show.OnNext(new ShowCommand());
        }

        public virtual void ExecuteHidden()
        {
            Hidden.OnNext(new HiddenCommand());
        }

        public virtual void ExecuteClose()
        {
            Close.OnNext(new CloseCommand());
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            IsActive = stream.DeserializeBool("IsActive");
            IsUFrameBindingFinished = stream.DeserializeBool("IsUFrameBindingFinished");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("IsActive", IsActive);
            stream.SerializeBool("IsUFrameBindingFinished", IsUFrameBindingFinished);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Show", Show) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Hide", Hide) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Hidden", Hidden) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Close", Close) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsActiveProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsUFrameBindingFinishedProperty, false, false, false, false));
        }
    }

    public class BaseUIViewModel : BaseUIViewModelBase
    {
        public BaseUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
