// Generated half of the read-the-letter minigame view (uFrame MVVM): binds it to ReadLetterMinigameUIViewModel and its keyword bars to child views.
namespace Welravia
{
    using UnityEngine;
    using UnityEngine.Serialization;
    using uFrame.MVVM.Attributes;
    using uFrame.MVVM.ViewModels;
    using uFrame.MVVM.Views;

    public class ReadLetterMinigameUIViewBase : BasePopupUIView
    {
        // The scene sets these: the parent holding the KeywordBar views, and view-first so the
        // views already there give their view models to the collection.
        [SerializeField]
        [UFGroup("KeywordBarCollection")]
        [HideInInspector]
        [FormerlySerializedAs("_KeywordBarCollectionparent")]
        protected Transform _KeywordBarCollectionParent;

        [SerializeField]
        [UFGroup("KeywordBarCollection")]
        [HideInInspector]
        [FormerlySerializedAs("_KeywordBarCollectionviewFirst")]
        protected bool _KeywordBarCollectionViewFirst;

        [UFToggleGroup("KeywordBarCollection")]
        [HideInInspector]
        public bool _BindKeywordBarCollection = true;

        public override System.Type ViewModelType
        {
            get { return typeof(ReadLetterMinigameUIViewModel); }
        }

        public ReadLetterMinigameUIViewModel ReadLetterMinigameUI
        {
            get { return (ReadLetterMinigameUIViewModel)ViewModelObject; }
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindKeywordBarCollection)
            {
                this.BindToViewCollection<KeywordBarViewModel>(ReadLetterMinigameUI.KeywordBarCollection, KeywordBarCollectionCreateView, KeywordBarCollectionAdded, KeywordBarCollectionRemoved, _KeywordBarCollectionParent, _KeywordBarCollectionViewFirst);
            }
        }

        public virtual ViewBase KeywordBarCollectionCreateView(ViewModel viewModel)
        {
            return InstantiateView(viewModel);
        }

        public virtual void KeywordBarCollectionAdded(ViewBase view)
        {
        }

        public virtual void KeywordBarCollectionRemoved(ViewBase view)
        {
        }
    }
}
