/*
 * Generated view model of the game message screen: the message pieces it owns.
 */

namespace Welravia
{
    public class BaseGameMessageUIViewModelBase : BaseUIViewModel
    {
        private uFrame.MVVM.ViewModels.ModelCollection<BaseGameMessagePieceViewModel> _GameMessagePieceCollection;

        public BaseGameMessageUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<BaseGameMessagePieceViewModel> GameMessagePieceCollection
        {
            get { return _GameMessagePieceCollection; }
            set { _GameMessagePieceCollection = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _GameMessagePieceCollection = new uFrame.MVVM.ViewModels.ModelCollection<BaseGameMessagePieceViewModel>(this, "GameMessagePieceCollection");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            if (stream.DeepSerialize)
            {
                GameMessagePieceCollection.Clear();
                GameMessagePieceCollection.AddRange(stream.DeserializeObjectArray<BaseGameMessagePieceViewModel>("GameMessagePieceCollection"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<BaseGameMessagePieceViewModel>("GameMessagePieceCollection", GameMessagePieceCollection);
            }
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_GameMessagePieceCollection, true, true, false, false));
        }
    }

    public class BaseGameMessageUIViewModel : BaseGameMessageUIViewModelBase
    {
        public BaseGameMessageUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
