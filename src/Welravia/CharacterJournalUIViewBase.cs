/*
 * Generated view base of the character journal: binds the character shown.
 */

namespace Welravia
{
    public class CharacterJournalUIViewBase : BaseUIView
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public FellowName _CurrentCharacter;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("CurrentCharacter")]
        protected bool _CurrentCharacterOnlyWhenChanged;

        [uFrame.MVVM.Attributes.UFToggleGroup("CurrentCharacter"), UnityEngine.HideInInspector]
        public bool _BindCurrentCharacter = true;

        public override System.Type ViewModelType
        {
            get { return typeof(CharacterJournalViewModel); }
        }

        public CharacterJournalViewModel CharacterJournal
        {
            get { return (CharacterJournalViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            var typedModel = (CharacterJournalViewModel)model;
            typedModel.CurrentCharacter = _CurrentCharacter;
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindCurrentCharacter)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<FellowName>(this, CharacterJournal.CurrentCharacterProperty, CurrentCharacterChanged, _CurrentCharacterOnlyWhenChanged);
            }
        }

        public virtual void CurrentCharacterChanged(FellowName arg1)
        {
        }
    }
}
