// The letter minigame's keyword bar view model and its generated base (uFrame MVVM): the cursive letter it covers, the minigame number and the binding flag.
namespace Welravia
{
    using uFrame.MVVM.ViewModels;

    public class KeywordBarViewModelBase : ViewModel
    {
        private P<UnityEngine.GameObject> _CursiveLetterProperty;
        private P<int> _MinigameNumberProperty;
        private P<bool> _IsUFrameBindingFinishedProperty;

        public KeywordBarViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual P<UnityEngine.GameObject> CursiveLetterProperty
        {
            get { return _CursiveLetterProperty; }
            set { _CursiveLetterProperty = value; }
        }

        public virtual P<int> MinigameNumberProperty
        {
            get { return _MinigameNumberProperty; }
            set { _MinigameNumberProperty = value; }
        }

        public virtual P<bool> IsUFrameBindingFinishedProperty
        {
            get { return _IsUFrameBindingFinishedProperty; }
            set { _IsUFrameBindingFinishedProperty = value; }
        }

        public virtual UnityEngine.GameObject CursiveLetter
        {
            get { return CursiveLetterProperty.Value; }
            set { CursiveLetterProperty.Value = value; }
        }

        public virtual int MinigameNumber
        {
            get { return MinigameNumberProperty.Value; }
            set { MinigameNumberProperty.Value = value; }
        }

        public virtual bool IsUFrameBindingFinished
        {
            get { return IsUFrameBindingFinishedProperty.Value; }
            set { IsUFrameBindingFinishedProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _CursiveLetterProperty = new P<UnityEngine.GameObject>(this, "CursiveLetter");
            _MinigameNumberProperty = new P<int>(this, "MinigameNumber");
            _IsUFrameBindingFinishedProperty = new P<bool>(this, "IsUFrameBindingFinished");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            MinigameNumber = stream.DeserializeInt("MinigameNumber");
            IsUFrameBindingFinished = stream.DeserializeBool("IsUFrameBindingFinished");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("MinigameNumber", MinigameNumber);
            stream.SerializeBool("IsUFrameBindingFinished", IsUFrameBindingFinished);
        }

        protected override void FillProperties(System.Collections.Generic.List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_CursiveLetterProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_MinigameNumberProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_IsUFrameBindingFinishedProperty, false, false, false, false));
        }
    }

    public class KeywordBarViewModel : KeywordBarViewModelBase
    {
        public KeywordBarViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
