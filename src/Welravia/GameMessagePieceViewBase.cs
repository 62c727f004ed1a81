/*
 * Generated view base of a game message line: binds its active flag.
 */

namespace Welravia
{
    public class GameMessagePieceViewBase : BaseGameMessagePieceView
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("IsActive")]
        protected bool _IsActiveOnlyWhenChanged;

        [uFrame.MVVM.Attributes.UFToggleGroup("IsActive"), UnityEngine.HideInInspector]
        public bool _BindIsActive = true;

        public override System.Type ViewModelType
        {
            get { return typeof(GameMessagePieceViewModel); }
        }

        public GameMessagePieceViewModel GameMessagePiece
        {
            get { return (GameMessagePieceViewModel)ViewModelObject; }
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindIsActive)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, GameMessagePiece.IsActiveProperty, IsActiveChanged, _IsActiveOnlyWhenChanged);
            }
        }

        public virtual void IsActiveChanged(bool arg1)
        {
        }
    }
}
