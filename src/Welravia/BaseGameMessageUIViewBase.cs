/*
 * Generated view base of the game message screen: binds the message pieces to their views.
 */
using uFrame.MVVM;
using uFrame.MVVM.Bindings;

namespace Welravia
{
    public class BaseGameMessageUIViewBase : BaseUIView
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("GameMessagePieceCollection")]
        protected UnityEngine.Transform _GameMessagePieceCollectionParent;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("GameMessagePieceCollection")]
        protected bool _GameMessagePieceCollectionViewFirst;

        [uFrame.MVVM.Attributes.UFToggleGroup("GameMessagePieceCollection"), UnityEngine.HideInInspector]
        public bool _BindGameMessagePieceCollection = true;

        public override System.Type ViewModelType
        {
            get { return typeof(BaseGameMessageUIViewModel); }
        }

        public BaseGameMessageUIViewModel BaseGameMessageUI
        {
            get { return (BaseGameMessageUIViewModel)ViewModelObject; }
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindGameMessagePieceCollection)
            {
                this.BindToViewCollection<BaseGameMessagePieceViewModel>(BaseGameMessageUI.GameMessagePieceCollection, GameMessagePieceCollectionCreateView, GameMessagePieceCollectionAdded, GameMessagePieceCollectionRemoved, _GameMessagePieceCollectionParent, _GameMessagePieceCollectionViewFirst);
            }
        }

        public virtual uFrame.MVVM.Views.ViewBase GameMessagePieceCollectionCreateView(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            return InstantiateView(viewModel);
        }

        public virtual void GameMessagePieceCollectionAdded(uFrame.MVVM.Views.ViewBase view)
        {
        }

        public virtual void GameMessagePieceCollectionRemoved(uFrame.MVVM.Views.ViewBase view)
        {
        }
    }
}
