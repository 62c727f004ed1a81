/*
 * Drives one keyword bar of the letter minigame. The bar pairs with a keyword text whose name
 * shares the numeric suffix of this GameObject's name. That text is filled with localized text
 * when the minigame number changes. A successful touch fades out the bar and its cursive letter
 * while fading the keyword in, and disabling restores the untouched look.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System.Text;
using GameDataEditor;

namespace Welravia
{
    public class KeywordBarView : KeywordBarViewBase
    {
        const float FADE_TIME = 1.5f;

        Image _myImage;
        TextMeshProUGUI _myKeywordText;
        Image _myCursiveLetterImage;

        StringBuilder _sb;

		protected override void OnEnable()
		{
			base.OnEnable();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			// Resets the fades so the bar starts untouched the next time it is enabled.
			InitializeKeywordBar();
		}

		public override void Bind()
        {
			base.Bind();

            _sb = new StringBuilder();
			_myImage = GetComponent<Image>();
			// For a GameObject named "Bar_3" this looks up "Keyword_3" two levels up the
			// hierarchy. A name without an underscore would throw here.
			_sb.Clear().Append("Keyword_").Append(gameObject.name.Split('_')[1]);
			_myKeywordText = transform.parent.parent.Find(_sb.ToString()).GetComponent<TextMeshProUGUI>();
        }

        public override void AfterBind()
        {
            base.AfterBind();

            // The change handlers below ignore values until this shared flag is set.
            KeywordBar.IsUFrameBindingFinished = true;
		}

        public void PlayTouchedDirection()
        {
            _myCursiveLetterImage.DOFade(0f, FADE_TIME);
            StartCoroutine(MMHelper.Instance.FadeIn(_myKeywordText, FADE_TIME));
            _myImage.DOFade(0f, FADE_TIME);
        }

		void InitializeKeywordBar()
		{
			// Without a cursive letter nothing has been faded yet, so there is nothing to restore.
			if (_myCursiveLetterImage == null)
			{
				return;
			}

			// A 0.01-second tween makes the restore look instant.
			_myCursiveLetterImage.DOFade(1f, 0.01f);
			_myImage.DOFade(1f, 0.01f);
			_myKeywordText.color = new Color(_myKeywordText.color.r, _myKeywordText.color.g, _myKeywordText.color.b, 0f);
		}

        public override void CursiveLetterChanged(GameObject cursiveLetter)
        {
            if (!KeywordBar.IsUFrameBindingFinished)
			{
				return;
			}

            _myCursiveLetterImage = cursiveLetter.GetComponent<Image>();
        }

        public override void MinigameNumberChanged(int gameNum)
        {
            if (!KeywordBar.IsUFrameBindingFinished)
			{
				return;
			}

            // For example, game 2 on "Bar_3" builds the key "Local_LetterGame_KeywordText_2_3".
            _sb.Clear().Append("Local_LetterGame_KeywordText_").Append(gameNum).Append("_").Append(gameObject.name.Split('_')[1]);
            _myKeywordText.text = ResourceManager.Instance.GetLocalizedText(_sb.ToString());
        }
    }
}
