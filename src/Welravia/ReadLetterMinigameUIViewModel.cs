// The read-the-letter minigame view model and its generated base (uFrame MVVM): the collection of keyword bars laid over the letter.
namespace Welravia
{
    using uFrame.MVVM.ViewModels;

    public class ReadLetterMinigameUIViewModelBase : BasePopupUIViewModel
    {
        private ModelCollection<KeywordBarViewModel> _KeywordBarCollection;

        public ReadLetterMinigameUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual ModelCollection<KeywordBarViewModel> KeywordBarCollection
        {
            get { return _KeywordBarCollection; }
            set { _KeywordBarCollection = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _KeywordBarCollection = new ModelCollection<KeywordBarViewModel>(this, "KeywordBarCollection");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            if (stream.DeepSerialize)
            {
                KeywordBarCollection.Clear();
                KeywordBarCollection.AddRange(stream.DeserializeObjectArray<KeywordBarViewModel>("KeywordBarCollection"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<KeywordBarViewModel>("KeywordBarCollection", KeywordBarCollection);
            }
        }

        protected override void FillProperties(System.Collections.Generic.List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_KeywordBarCollection, true, true, false, false));
        }
    }

    public partial class ReadLetterMinigameUIViewModel : ReadLetterMinigameUIViewModelBase
    {
        public ReadLetterMinigameUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
