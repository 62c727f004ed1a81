/*
 * Generated view model of the map popup: its places and the setup command.
 */

namespace Welravia
{
    public class MapUIViewModelBase : BasePopupUIViewModel
    {
        private uFrame.MVVM.ViewModels.ModelCollection<MapPieceViewModel> _MapPieceCollection;
        private uFrame.MVVM.ViewModels.Signal<SetupMapPieceCommand> _SetupMapPiece;

        public MapUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<MapPieceViewModel> MapPieceCollection
        {
            get { return _MapPieceCollection; }
            set { _MapPieceCollection = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SetupMapPieceCommand> SetupMapPiece
        {
            get { return _SetupMapPiece; }
            set { _SetupMapPiece = value; }
        }

        public override void Bind()
        {
            base.Bind();
            SetupMapPiece = new uFrame.MVVM.ViewModels.Signal<SetupMapPieceCommand>(this);
            _MapPieceCollection = new uFrame.MVVM.ViewModels.ModelCollection<MapPieceViewModel>(this, "MapPieceCollection");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            if (stream.DeepSerialize)
            {
                MapPieceCollection.Clear();
                MapPieceCollection.AddRange(stream.DeserializeObjectArray<MapPieceViewModel>("MapPieceCollection"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<MapPieceViewModel>("MapPieceCollection", MapPieceCollection);
            }
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SetupMapPiece", SetupMapPiece) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_MapPieceCollection, true, true, false, false));
        }
    }

    public class MapUIViewModel : MapUIViewModelBase
    {
        public MapUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
