// Generated half of the letter minigame's keyword bar view (uFrame MVVM): seeds KeywordBarViewModel and passes its cursive letter and minigame number to overridable hooks.
namespace Welravia
{
    using UnityEngine;
    using UnityEngine.Serialization;
    using uFrame.MVVM.Attributes;
    using uFrame.MVVM.Bindings;

    public class KeywordBarViewBase : uFrame.MVVM.Views.ViewBase
    {
        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public GameObject _CursiveLetter;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public int _MinigameNumber;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public bool _IsUFrameBindingFinished;

        [SerializeField]
        [UFGroup("CursiveLetter")]
        [HideInInspector]
        [FormerlySerializedAs("_CursiveLetteronlyWhenChanged")]
        protected bool _CursiveLetterOnlyWhenChanged;

        [SerializeField]
        [UFGroup("MinigameNumber")]
        [HideInInspector]
        [FormerlySerializedAs("_MinigameNumberonlyWhenChanged")]
        protected bool _MinigameNumberOnlyWhenChanged;

        [UFToggleGroup("CursiveLetter")]
        [HideInInspector]
        public bool _BindCursiveLetter = true;

        [UFToggleGroup("MinigameNumber")]
        [HideInInspector]
        public bool _BindMinigameNumber = true;

        public override System.Type ViewModelType
        {
            get { return typeof(KeywordBarViewModel); }
        }

        public KeywordBarViewModel KeywordBar
        {
            get { return (KeywordBarViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            KeywordBarViewModel typedModel = (KeywordBarViewModel)model;
            typedModel.CursiveLetter = _CursiveLetter;
            typedModel.MinigameNumber = _MinigameNumber;
            typedModel.IsUFrameBindingFinished = _IsUFrameBindingFinished;
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindCursiveLetter)
            {
                ViewBindings.BindProperty<GameObject>(this, KeywordBar.CursiveLetterProperty, CursiveLetterChanged, _CursiveLetterOnlyWhenChanged);
            }
            if (_BindMinigameNumber)
            {
                ViewBindings.BindProperty<int>(this, KeywordBar.MinigameNumberProperty, MinigameNumberChanged, _MinigameNumberOnlyWhenChanged);
            }
        }

        public virtual void CursiveLetterChanged(GameObject arg1)
        {
        }

        public virtual void MinigameNumberChanged(int arg1)
        {
        }
    }
}
