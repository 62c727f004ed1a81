/*
 * Generated view base of the map popup: binds its places (the map pieces under it) and sends SetupMapPiece.
 */
using uFrame.MVVM;
using uFrame.MVVM.Bindings;

namespace Welravia
{
    public class MapUIViewBase : BasePopupUIView
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("MapPieceCollection")]
        protected UnityEngine.Transform _MapPieceCollectionParent;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("MapPieceCollection")]
        protected bool _MapPieceCollectionViewFirst;

        [uFrame.MVVM.Attributes.UFToggleGroup("MapPieceCollection"), UnityEngine.HideInInspector]
        public bool _BindMapPieceCollection = true;

        public override System.Type ViewModelType
        {
            get { return typeof(MapUIViewModel); }
        }

        public MapUIViewModel MapUI
        {
            get { return (MapUIViewModel)ViewModelObject; }
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindMapPieceCollection)
            {
                this.BindToViewCollection<MapPieceViewModel>(MapUI.MapPieceCollection, MapPieceCollectionCreateView, MapPieceCollectionAdded, MapPieceCollectionRemoved, _MapPieceCollectionParent, _MapPieceCollectionViewFirst);
            }
        }

        public virtual uFrame.MVVM.Views.ViewBase MapPieceCollectionCreateView(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            return InstantiateView(viewModel);
        }

        public virtual void MapPieceCollectionAdded(uFrame.MVVM.Views.ViewBase view)
        {
        }

        public virtual void MapPieceCollectionRemoved(uFrame.MVVM.Views.ViewBase view)
        {
        }

        public virtual void ExecuteSetupMapPiece()
        {
            var command = new SetupMapPieceCommand();
            command.Sender = MapUI;
            MapUI.SetupMapPiece.OnNext(command);
        }
    }
}
