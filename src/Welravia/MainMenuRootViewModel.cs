/*
 * Generated view model of the main menu root: the menu's screens, the type of the screen to show,
 * whether this is the first visit of the menu since the game started, and the binding flag its view
 * sets. The main menu system registers one instance under "MainMenuRoot".
 */
namespace Welravia
{
    public class MainMenuRootViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<System.Type> _CurrentScreenTypeProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsFirstMainMenuSinceLoginProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsUFrameBindingFinishedProperty;
        private uFrame.MVVM.ViewModels.ModelCollection<SubMainMenuScreenViewModel> _Screens;

        public MainMenuRootViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<System.Type> CurrentScreenTypeProperty
        {
            get { return _CurrentScreenTypeProperty; }
            set { _CurrentScreenTypeProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsFirstMainMenuSinceLoginProperty
        {
            get { return _IsFirstMainMenuSinceLoginProperty; }
            set { _IsFirstMainMenuSinceLoginProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsUFrameBindingFinishedProperty
        {
            get { return _IsUFrameBindingFinishedProperty; }
            set { _IsUFrameBindingFinishedProperty = value; }
        }

        public virtual System.Type CurrentScreenType
        {
            get { return CurrentScreenTypeProperty.Value; }
            set { CurrentScreenTypeProperty.Value = value; }
        }

        public virtual bool IsFirstMainMenuSinceLogin
        {
            get { return IsFirstMainMenuSinceLoginProperty.Value; }
            set { IsFirstMainMenuSinceLoginProperty.Value = value; }
        }

        public virtual bool IsUFrameBindingFinished
        {
            get { return IsUFrameBindingFinishedProperty.Value; }
            set { IsUFrameBindingFinishedProperty.Value = value; }
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<SubMainMenuScreenViewModel> Screens
        {
            get { return _Screens; }
            set { _Screens = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _CurrentScreenTypeProperty = new uFrame.MVVM.ViewModels.P<System.Type>(this, "CurrentScreenType");
            _IsFirstMainMenuSinceLoginProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsFirstMainMenuSinceLogin");
            _IsUFrameBindingFinishedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsUFrameBindingFinished");
            _Screens = new uFrame.MVVM.ViewModels.ModelCollection<SubMainMenuScreenViewModel>(this, "Screens");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            IsFirstMainMenuSinceLogin = stream.DeserializeBool("IsFirstMainMenuSinceLogin");
            IsUFrameBindingFinished = stream.DeserializeBool("IsUFrameBindingFinished");
            if (stream.DeepSerialize)
            {
                Screens.Clear();
                Screens.AddRange(stream.DeserializeObjectArray<SubMainMenuScreenViewModel>("Screens"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("IsFirstMainMenuSinceLogin", IsFirstMainMenuSinceLogin);
            stream.SerializeBool("IsUFrameBindingFinished", IsUFrameBindingFinished);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<SubMainMenuScreenViewModel>("Screens", Screens);
            }
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_CurrentScreenTypeProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsFirstMainMenuSinceLoginProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsUFrameBindingFinishedProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_Screens, true, true, false, false));
        }
    }

    public class MainMenuRootViewModel : MainMenuRootViewModelBase
    {
        public MainMenuRootViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
