/*
 * Generated view model of one place on the map: its level group, whether it is open and
 * whether the player is there, and the select command.
 */

namespace Welravia
{
    public class MapPieceViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<bool> _IsUFrameBindingFinishedProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsUnlockedProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsPlayerHereProperty;
        private uFrame.MVVM.ViewModels.P<LevelGroup> _LevelGroupProperty;
        private uFrame.MVVM.ViewModels.Signal<SelectMapPieceCommand> _SelectMapPiece;

        public MapPieceViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsUFrameBindingFinishedProperty
        {
            get { return _IsUFrameBindingFinishedProperty; }
            set { _IsUFrameBindingFinishedProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsUnlockedProperty
        {
            get { return _IsUnlockedProperty; }
            set { _IsUnlockedProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsPlayerHereProperty
        {
            get { return _IsPlayerHereProperty; }
            set { _IsPlayerHereProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<LevelGroup> LevelGroupProperty
        {
            get { return _LevelGroupProperty; }
            set { _LevelGroupProperty = value; }
        }

        public virtual bool IsUFrameBindingFinished
        {
            get { return IsUFrameBindingFinishedProperty.Value; }
            set { IsUFrameBindingFinishedProperty.Value = value; }
        }

        public virtual bool IsUnlocked
        {
            get { return IsUnlockedProperty.Value; }
            set { IsUnlockedProperty.Value = value; }
        }

        public virtual bool IsPlayerHere
        {
            get { return IsPlayerHereProperty.Value; }
            set { IsPlayerHereProperty.Value = value; }
        }

        public virtual LevelGroup LevelGroup
        {
            get { return LevelGroupProperty.Value; }
            set { LevelGroupProperty.Value = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SelectMapPieceCommand> SelectMapPiece
        {
            get { return _SelectMapPiece; }
            set { _SelectMapPiece = value; }
        }

        public override void Bind()
        {
            base.Bind();
            SelectMapPiece = new uFrame.MVVM.ViewModels.Signal<SelectMapPieceCommand>(this);
            _IsUFrameBindingFinishedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsUFrameBindingFinished");
            _IsUnlockedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsUnlocked");
            _IsPlayerHereProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsPlayerHere");
            _LevelGroupProperty = new uFrame.MVVM.ViewModels.P<LevelGroup>(this, "LevelGroup");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            IsUFrameBindingFinished = stream.DeserializeBool("IsUFrameBindingFinished");
            IsUnlocked = stream.DeserializeBool("IsUnlocked");
            IsPlayerHere = stream.DeserializeBool("IsPlayerHere");
            LevelGroup = (LevelGroup)stream.DeserializeInt("LevelGroup");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("IsUFrameBindingFinished", IsUFrameBindingFinished);
            stream.SerializeBool("IsUnlocked", IsUnlocked);
            stream.SerializeBool("IsPlayerHere", IsPlayerHere);
            stream.SerializeInt("LevelGroup", (int)LevelGroup);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectMapPiece", SelectMapPiece) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsUFrameBindingFinishedProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsUnlockedProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsPlayerHereProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_LevelGroupProperty, false, false, true, false));
        }
    }

    public class MapPieceViewModel : MapPieceViewModelBase
    {
        public MapPieceViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
