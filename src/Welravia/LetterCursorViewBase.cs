// Generated half of the letter minigame's cursor view (uFrame MVVM): seeds LetterCursorViewModel and gives the view its rect-to-box helper.
namespace Welravia
{
    using UnityEngine;
    using uFrame.MVVM.Attributes;

    public class LetterCursorViewBase : uFrame.MVVM.Views.ViewBase
    {
        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public bool _IsUframeBindingFinished;

        public override System.Type ViewModelType
        {
            get { return typeof(LetterCursorViewModel); }
        }

        public LetterCursorViewModel LetterCursor
        {
            get { return (LetterCursorViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            ((LetterCursorViewModel)model).IsUframeBindingFinished = _IsUframeBindingFinished;
        }

        /// <summary>
        /// Gives the lower-left corner, in the parent's anchored space, of the hit box centred on
        /// the rect: half the rect's width for the cursor, the width less 10 for a keyword bar, and
        /// the height less 50 for both (the sizes the view gives its Rect). The pivot is taken out
        /// first, so rects with any pivot compare alike.
        /// </summary>
        protected void ConvertPivot(RectTransform rectTrans, bool isItCursor, out Vector3 result)
        {
            Rect rect = rectTrans.rect;
            Vector3 position = rectTrans.anchoredPosition3D;
            float centerX = position.x + (0.5f - rectTrans.pivot.x) * rect.width;
            float centerY = position.y + (0.5f - rectTrans.pivot.y) * rect.height;
            float width = isItCursor ? rect.width / 2 : rect.width - 10;
            result = new Vector3(centerX - width / 2, centerY - (rect.height - 50f) / 2, position.z);
        }
    }
}
