/*
 * Generated view base of a place on the map: its level group from the inspector, the bound flags and the select
 * button.
 */
using uFrame.MVVM;
using uFrame.MVVM.Bindings;

namespace Welravia
{
    public class MapPieceViewBase : uFrame.MVVM.Views.ViewBase
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public bool _IsUnlocked;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public bool _IsPlayerHere;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public LevelGroup _LevelGroup;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("IsUnlocked")]
        protected bool _IsUnlockedOnlyWhenChanged;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("IsPlayerHere")]
        protected bool _IsPlayerHereOnlyWhenChanged;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("SelectMapPiece")]
        protected UnityEngine.UI.Button _SelectMapPieceButton;

        [uFrame.MVVM.Attributes.UFToggleGroup("IsUnlocked"), UnityEngine.HideInInspector]
        public bool _BindIsUnlocked = true;

        [uFrame.MVVM.Attributes.UFToggleGroup("IsPlayerHere"), UnityEngine.HideInInspector]
        public bool _BindIsPlayerHere = true;

        [uFrame.MVVM.Attributes.UFToggleGroup("SelectMapPiece"), UnityEngine.HideInInspector]
        public bool _BindSelectMapPiece = true;

        public override System.Type ViewModelType
        {
            get { return typeof(MapPieceViewModel); }
        }

        public MapPieceViewModel MapPiece
        {
            get { return (MapPieceViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            var typedModel = (MapPieceViewModel)model;
            typedModel.IsUnlocked = _IsUnlocked;
            typedModel.IsPlayerHere = _IsPlayerHere;
            typedModel.LevelGroup = _LevelGroup;
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindIsUnlocked)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, MapPiece.IsUnlockedProperty, IsUnlockedChanged, _IsUnlockedOnlyWhenChanged);
            }
            if (_BindIsPlayerHere)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, MapPiece.IsPlayerHereProperty, IsPlayerHereChanged, _IsPlayerHereOnlyWhenChanged);
            }
            if (_BindSelectMapPiece && _SelectMapPieceButton != null)
            {
                this.BindButtonToCommand<SelectMapPieceCommand>(_SelectMapPieceButton, MapPiece.SelectMapPiece);
            }
        }

        public virtual void IsUnlockedChanged(bool arg1)
        {
        }

        public virtual void IsPlayerHereChanged(bool arg1)
        {
        }
    }
}
