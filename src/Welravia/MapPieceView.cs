/*
 * Shows one map location: it caches its child UI and labels it with the Dialogue System location
 * named "LevelGroup_" plus the object's name, e.g. "LevelGroup_Forest". Unlocking shows the point
 * and button, and the player being here shows a pulsing icon. Changes are ignored until
 * MapPiece.IsUFrameBindingFinished is set in AfterBind.
 */
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using TMPro;
using uFrame.MVVM.Views;
using UnityEngine;
using UnityEngine.UI;

namespace Welravia
{
    public class MapPieceView : MapPieceViewBase
    {
        // UI
        private Button _btnMapPiece;
        private Image _imgPlayerIcon;

        private TextMeshProUGUI _locationName;

        private Image _imgPoint;

        /// <summary>
        /// Awake runs from Unity and again from PreBind; this flag makes the lookup and label setup
        /// happen only once.
        /// </summary>
        private bool _didAwake;

        private void OnDisable()
        {
            // Stops the icon's endless scale tween while the object is disabled.
            _imgPlayerIcon.transform.DOKill();    
        }

        private void Awake()
        {
            if (!_didAwake)
            {
                _btnMapPiece = transform.Find("BtnMapPiece").GetComponent<Button>();
                _imgPlayerIcon = transform.Find("ImagePlayerIcon").GetComponent<Image>();
                _imgPoint = transform.Find("ImagePoint").GetComponent<Image>();

                _locationName = _btnMapPiece.transform.Find("TextName").GetComponent<TextMeshProUGUI>();
                _locationName.text = DialogueManager.MasterDatabase.GetLocation("LevelGroup_" + name).LocalizedName;

                _didAwake = true;
            }
        }

        protected override void PreBind()
        {
            base.PreBind();

            // Child references may be needed before Unity's Awake has run, so setup is forced
            // here.
            Awake();
        }

        public override void AfterBind()
        {
            base.AfterBind();

            MapPiece.IsUFrameBindingFinished = true;
        }

        public override void IsUnlockedChanged(bool isUnlocked)
        {
            // Changes that arrive during binding are ignored until AfterBind sets the flag.
            if (!MapPiece.IsUFrameBindingFinished)
                return;

            Debug.LogFormat("Location : {0}, isUnlocked : {1}", name, isUnlocked);

            _imgPoint.gameObject.SetActive(isUnlocked);
            _btnMapPiece.gameObject.SetActive(isUnlocked);
        }

        public override void IsPlayerHereChanged(bool isActive)
        {
            if (!MapPiece.IsUFrameBindingFinished)
                return;

            Debug.LogFormat("Location : {0}, IsPlayerHereChanged : {1}", name, isActive);

            _imgPlayerIcon.gameObject.SetActive(isActive);
            if (isActive)
            {
                // Scales toward 1.1 over one second and back, looping forever until DOKill in
                // OnDisable.
                _imgPlayerIcon.transform.DOScale(1.1f, 1).SetLoops(-1, LoopType.Yoyo);
            }
        }
    }
}
