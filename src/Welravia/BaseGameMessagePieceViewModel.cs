/*
 * Generated view model of one game message line: whether it is in use, its text and canvas group, and the reset command.
 */

namespace Welravia
{
    public class BaseGameMessagePieceViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<bool> _IsActiveProperty;
        private uFrame.MVVM.ViewModels.P<TMPro.TextMeshProUGUI> _TextMessageProperty;
        private uFrame.MVVM.ViewModels.P<UnityEngine.CanvasGroup> _MessageCanvasGroupProperty;
        private uFrame.MVVM.ViewModels.Signal<ResetGameMessagePieceCommand> _ResetGameMessagePiece;

        public BaseGameMessagePieceViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsActiveProperty
        {
            get { return _IsActiveProperty; }
            set { _IsActiveProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<TMPro.TextMeshProUGUI> TextMessageProperty
        {
            get { return _TextMessageProperty; }
            set { _TextMessageProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<UnityEngine.CanvasGroup> MessageCanvasGroupProperty
        {
            get { return _MessageCanvasGroupProperty; }
            set { _MessageCanvasGroupProperty = value; }
        }

        public virtual bool IsActive
        {
            get { return IsActiveProperty.Value; }
            set { IsActiveProperty.Value = value; }
        }

        public virtual TMPro.TextMeshProUGUI TextMessage
        {
            get { return TextMessageProperty.Value; }
            set { TextMessageProperty.Value = value; }
        }

        public virtual UnityEngine.CanvasGroup MessageCanvasGroup
        {
            get { return MessageCanvasGroupProperty.Value; }
            set { MessageCanvasGroupProperty.Value = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<ResetGameMessagePieceCommand> ResetGameMessagePiece
        {
            get { return _ResetGameMessagePiece; }
            set { _ResetGameMessagePiece = value; }
        }

        public override void Bind()
        {
            base.Bind();
            ResetGameMessagePiece = new uFrame.MVVM.ViewModels.Signal<ResetGameMessagePieceCommand>(this);
            _IsActiveProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsActive");
            _TextMessageProperty = new uFrame.MVVM.ViewModels.P<TMPro.TextMeshProUGUI>(this, "TextMessage");
            _MessageCanvasGroupProperty = new uFrame.MVVM.ViewModels.P<UnityEngine.CanvasGroup>(this, "MessageCanvasGroup");
        }

        public virtual void ExecuteResetGameMessagePiece()
        {
            ResetGameMessagePiece.OnNext(new ResetGameMessagePieceCommand());
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            IsActive = stream.DeserializeBool("IsActive");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("IsActive", IsActive);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("ResetGameMessagePiece", ResetGameMessagePiece) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsActiveProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_TextMessageProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_MessageCanvasGroupProperty, false, false, false, false));
        }
    }

    public class BaseGameMessagePieceViewModel : BaseGameMessagePieceViewModelBase
    {
        public BaseGameMessagePieceViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
