// The letter minigame's cursor view model and its generated base (uFrame MVVM): only the binding flag.
namespace Welravia
{
    using uFrame.MVVM.ViewModels;

    public class LetterCursorViewModelBase : ViewModel
    {
        private P<bool> _IsUframeBindingFinishedProperty;

        public LetterCursorViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual P<bool> IsUframeBindingFinishedProperty
        {
            get { return _IsUframeBindingFinishedProperty; }
            set { _IsUframeBindingFinishedProperty = value; }
        }

        public virtual bool IsUframeBindingFinished
        {
            get { return IsUframeBindingFinishedProperty.Value; }
            set { IsUframeBindingFinishedProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _IsUframeBindingFinishedProperty = new P<bool>(this, "IsUframeBindingFinished");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            IsUframeBindingFinished = stream.DeserializeBool("IsUframeBindingFinished");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("IsUframeBindingFinished", IsUframeBindingFinished);
        }

        protected override void FillProperties(System.Collections.Generic.List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_IsUframeBindingFinishedProperty, false, false, false, false));
        }
    }

    public class LetterCursorViewModel : LetterCursorViewModelBase
    {
        public LetterCursorViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
