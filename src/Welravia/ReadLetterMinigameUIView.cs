/*
 * Runs the letter-reading minigame UI from start to close. A ReadLetter StartMinigameCommand
 * blocks player control and sets up the letter for that minigame number from _infos: line layout,
 * keyword bar positions and hidden full text. It then shows the start popup, whose button reveals
 * the letter and passes the cursor's start method in a PrepareMinigameCommand. A success event
 * while the game is active fades the bars and cursive letters out and the full text in, then
 * enables closing. A fail event plays a sound, publishes MinigameOverEvent and queues
 * ResetLetterMinigame to show the start popup again. Closing fades the screen, restores the full
 * letter layout, publishes FinishMinigameCommand and releases player control.
 */
using UniRx;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using UnityEngine.UI;

using System;
using System.Text;
using uFrame.Attributes;
using uFrame.IOC;
using TMPro;

namespace Welravia {
    using UniRx;
    using System.Collections;
    using System.Collections.Generic;
    
    using UnityEngine;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using UnityEngine.UI;
    
    using System;
    using System.Text;
    using uFrame.Attributes;
    using uFrame.IOC;
    using TMPro;


    
    /// <summary>
    /// 편지 미니게임 - 글 조각모음 UI
    /// </summary>
    public class ReadLetterMinigameUIView : ReadLetterMinigameUIViewBase {
        
        /// <summary>
        /// Added to the minigame number to form the fail message key, so minigame 3 gives
        /// "MinigameMessage_4".
        /// </summary>
        private const int BASE_GAMEMESSAGE_NUMBER = 1;
        
        /// <summary>
        /// Shared builder for child paths and text keys; every use clears it first, so no text
        /// carries over between uses.
        /// </summary>
        private System.Text.StringBuilder _sb;
        
        private UnityEngine.GameObject _startPopup;
        
        private TMPro.TextMeshProUGUI _guideText;
        
        private UnityEngine.UI.Button _minigameStartButton;
        
        private UnityEngine.GameObject _pnlLetter;
        
        private UnityEngine.UI.Image _letterImage;
        
        private UnityEngine.UI.Image _memoImage;
        
        private LetterCursorView _cursor;
        
        private UnityEngine.UI.Button _closeButton;
        
        private UnityEngine.CanvasGroup _cursiveLettersCanvasGroup;
        
        private UnityEngine.CanvasGroup _keywordBarsCanvasGroup;
        
        private TMPro.TextMeshProUGUI _fullText;
        
        /// <summary>
        /// Letter lines hidden only when the letter length is 4, and shown again on close.
        /// </summary>
        [UnityEngine.SerializeField()]
        private UnityEngine.GameObject[] _fifthAndSixthLines;
        
        /// <summary>
        /// Letter lines hidden for any letter length from 1 to 6, and shown again on close.
        /// </summary>
        [UnityEngine.SerializeField()]
        private UnityEngine.GameObject[] _seventhAndEighthLines;
        
        /// <summary>
        /// Lines of the memo layout, which is used when the letter length is 0.
        /// </summary>
        [UnityEngine.SerializeField()]
        private UnityEngine.GameObject[] _memoLines;
        
        /// <summary>
        /// Searched by MinigameNumber with List.Find, so the first entry with a given number wins
        /// and later duplicates are never read.
        /// </summary>
        [UnityEngine.SerializeField()]
        private System.Collections.Generic.List<LetterSettingInfo> _infos;
        
        private RectTransform[] _bars;
        
        private RectTransform[] _keywordTexts;
        
        /// <summary>
        /// Sizes both slot arrays; the Awake loops count to 6 literally, so this value and those
        /// loops must stay equal.
        /// </summary>
        private const int maxKeywordCount = 6;
        
        /// <summary>
        /// True from SetLetterMinigame until the first success; success events that arrive while it
        /// is false are ignored.
        /// </summary>
        private bool _isReadLetterGameActive;
        
        private int _minigameNumber;
        
        /// <summary>
        /// Reset to 0 for each new minigame and raised by one on each reset after a fail.
        /// </summary>
        private int _trialCount;
        
        /// <summary>
        /// Caches every child by a fixed path under uiContainer; if a child is renamed or moved,
        /// Find returns null and the chained call throws.
        /// </summary>
        protected override void Awake() {
            base.Awake();
            this._sb = new System.Text.StringBuilder();
            this._startPopup = this.uiContainer.transform.Find("PnlStartPopup").gameObject;
            this._guideText = this._startPopup.transform.Find("GuideText").GetComponent<TextMeshProUGUI>();
            this._minigameStartButton = this._startPopup.transform.Find("ButtonStart").GetComponent<Button>();
            this._pnlLetter = this.uiContainer.transform.Find("PnlLetter").gameObject;
            this._letterImage = this._pnlLetter.transform.Find("LetterImage").GetComponent<Image>();
            this._memoImage = this._pnlLetter.transform.Find("MemoImage").GetComponent<Image>();
            this._cursor = this._pnlLetter.transform.Find("PnlGame/Cursor").GetComponent<LetterCursorView>();
            this._closeButton = this._pnlLetter.transform.Find("CloseButton").GetComponent<Button>();
            this._keywordBarsCanvasGroup = this._pnlLetter.transform.Find("PnlGame").GetComponent<CanvasGroup>();
            this._cursiveLettersCanvasGroup = this._pnlLetter.transform.Find("CursiveLetters").GetComponent<CanvasGroup>();
            this._fullText = this._pnlLetter.transform.Find("FullText").GetComponent<TextMeshProUGUI>();
            
            this._bars = new RectTransform[maxKeywordCount];
            for (int i = 0; i < 6; i++)
            {
                // For i = 0 this builds "PnlGame/KeywordBars/Bar_1", so array slot i maps to child
                // number i + 1.
                this._sb.Clear().Append("PnlGame/KeywordBars/Bar_").Append(i + 1);
                this._bars[i] = this._pnlLetter.transform.Find(_sb.ToString()).GetComponent<RectTransform>();
            }
            
            this._keywordTexts = new RectTransform[maxKeywordCount];
            for (int i = 0; i < 6; i++)
            {
                this._sb.Clear().Append("PnlGame/Keyword_").Append(i + 1);
                this._keywordTexts[i] = this._pnlLetter.transform.Find(_sb.ToString()).GetComponent<RectTransform>();
            }
        }
        
        public override void Bind() {
            base.Bind();
            // Runs as a coroutine so that closing can wait for the screen fade.
            this.BindButtonToHandler(this._closeButton, () =>  StartCoroutine(CloseLetterWithFade()));
            this.BindButtonToHandler(this._minigameStartButton, StartReadLetterMinigame);
        }
        
        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // Only ReadLetter commands start this game; the command's number selects the settings
            // entry.
            this.OnEvent<StartMinigameCommand>()
                .Where(cmd => cmd.MinigameCategory == MinigameCategory.ReadLetter)
                .Subscribe(cmd => SetLetterMinigame(cmd.MinigameNumber))
                .DisposeWith(this);

            this.OnEvent<MinigameSuccessEvent>()
                .Where(_ => _isReadLetterGameActive)
                .Subscribe(_ => SuccessHandler())
                .DisposeWith(this);

            // First().Repeat() takes one fail event, completes and subscribes again, so the
            // handler runs once per event.
            this.OnEvent<ReadLetterFailEvent>().First().Repeat().Subscribe(_ =>
            {
                Publish<PlayEffectSoundCommand>(new PlayEffectSoundCommand { SoundName = "lettergame_fail_02" });
                // The reset is not run here; it waits until CallbackBetweenFade is invoked.
                MinigameUIView.CallbackBetweenFade = ResetLetterMinigame;
                Publish(new MinigameOverEvent
                {
                    MinigameMessageKey = string.Format("MinigameMessage_{0}", BASE_GAMEMESSAGE_NUMBER + _minigameNumber)
                });
            }).DisposeWith(this);
        }

        /// <summary>
        /// IsActive is written only when it differs, so an unchanged value is not assigned again.
        /// </summary>
        public void SetActive(bool active)
        {
            if (ReadLetterMinigameUI.IsActive != active) 
            {
                ReadLetterMinigameUI.IsActive = active;
            }
        }
        
        public override void OnActive() 
        {
            base.OnActive();
            // The guide text is fetched again on every activation.
            Localize();
        }

        private void Localize()
        {
            _guideText.text = AutoSingletonManager<ResourceManager>.Instance
                .GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_LetterGame_GuideText);
        }

        private void SetLetterMinigame(int minigameNumber)
        {
            // Player control is blocked first and stays blocked until CloseLetterWithFade releases
            // it.
            MMTools.Player.BasePlayer.ForceBlockControl = true;
            MMTools.Player.StopMove();
            _trialCount = 0;
            _minigameNumber = minigameNumber;
            _closeButton.interactable = false;
            _isReadLetterGameActive = true;
            // The letter is set up before the UI is shown, so the layout and the hidden full text
            // are ready when it appears.
            SetTheLetter(_minigameNumber);
            InitializeLetterMinigame();
        }
        
        /// <summary>
        /// Used for the first show and for every retry: the letter panel is hidden and the start
        /// popup is shown.
        /// </summary>
        private void InitializeLetterMinigame()
        {
            ReadLetterMinigameUI.ExecuteShow();
            _pnlLetter.SetActive(false);
            _startPopup.SetActive(true);
        }

        private void StartReadLetterMinigame()
        {
            Debug.Log("StartReadLetterMinigame");
            _startPopup.SetActive(false);
            _pnlLetter.SetActive(true);
            // The cursor returns to its start before the prepare step, and its movement begins
            // only through the callback passed in the command.
            _cursor.ResetCursor();
            Publish(new PrepareMinigameCommand
            {
                MinigameStartCallback = _cursor.StartCursorMove
            });
        }

        private void ResetLetterMinigame()
        {
            _trialCount++;
            // Close stays disabled during retries; only ShowFullText enables it.
            _closeButton.interactable = false;
            _cursor.ResetCursor();
            InitializeLetterMinigame();
        }

        private void SuccessHandler()
        {
            // Cleared before the coroutine starts, so a second success event cannot start
            // ShowFullText again.
            _isReadLetterGameActive = false;
            StartCoroutine(ShowFullText());
        }

        /// <summary>
        /// With active false, as SetTheLetter calls it: length 0 shows the memo image, hides the
        /// memo lines and returns. Lengths 1 to 6 show the letter image and hide the seventh and
        /// eighth lines, and length 4 also hides the fifth and sixth. Above 6, nothing changes.
        /// With active true and length 4, as on close, the letter image and the fifth to eighth
        /// lines are shown.
        /// </summary>
        private void SetLetterLength(bool active, int lineNumber = 4)
        {
            if (lineNumber > 6) return;

            if (lineNumber == 0)
            {
                _letterImage.enabled = false;
                _memoImage.enabled = true;
                for (int i = 0; i < _memoLines.Length; i++)
                {
                    _memoLines[i].SetActive(active);
                }
                if (active == false) return;
            }
            _letterImage.enabled = true;
            _memoImage.enabled = false;
            for (int i = 0; i < _seventhAndEighthLines.Length; i++)
            {
                _seventhAndEighthLines[i].SetActive(active);
            }

            if (lineNumber == 4)
                for (int i = 0; i < _fifthAndSixthLines.Length; i++)
                {
                    _fifthAndSixthLines[i].SetActive(active);
                }
        }

        private int GetLetterLength(int miniGameNumber)
        {
            // If no entry matches, Find returns a default struct, so the length is 0 and the memo
            // layout is chosen.
            return _infos.Find(q => q.MinigameNumber == miniGameNumber).LetterLength;
        }

        private void SetTheLetter(int miniGameNumber)
        {
            int letterLength = GetLetterLength(miniGameNumber);
            SetLetterLength(false, letterLength);
            _cursor.MiniGameNumber = miniGameNumber;
            _cursor.LetterLength = letterLength; 

            // Full text key example: minigame 5 reads "Local_LetterGame_FullText_5".
            _sb.Clear().Append("Local_LetterGame_FullText_").Append(miniGameNumber);
            _fullText.text = 
            AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(_sb.ToString());
            // Alpha 0 keeps the full text invisible until ShowFullText fades it in.
            _fullText.color = new Color(_fullText.color.r, _fullText.color.g, _fullText.color.b, 0f);

            // Restores both groups, which ShowFullText faded out in an earlier round.
            _keywordBarsCanvasGroup.alpha = 1;
            _cursiveLettersCanvasGroup.alpha = 1;

            LetterSettingInfo info = new LetterSettingInfo();
            try
            {
                info = _infos.Find(q => q.MinigameNumber == miniGameNumber);
            }
            catch(ArgumentException)
            {
                Debug.LogError("Wrong with Letter Setting Info. Check minigameNumber");
                return;
            }

            // Slot i is used only while i is below the cursive letter count; with 4 letters, the
            // first four bars are placed and the last two are hidden.
            for (int i = 0; i < _bars.Length; i++)
            {
                if (i >= info.CursiveLetters.Count)
                {
                    _bars[i].gameObject.SetActive(false);
                    continue;
                }

                Debug.Log("Activated KeywordBar : " + info.CursiveLetters[i].gameObject.name);
                _bars[i].gameObject.SetActive(true);

                RectTransform tempRect = new RectTransform();
                tempRect = info.CursiveLetters[i].GetComponent<RectTransform>();
                // The bar sits where its cursive letter sits and is 60 units wider, so a letter
                // 200 wide gets a bar 260 wide.
                _bars[i].anchoredPosition3D = tempRect.anchoredPosition3D;
                _bars[i].SetWidth(tempRect.rect.width + 60);

                _keywordTexts[i].anchoredPosition3D = tempRect.anchoredPosition3D;

                // The matching KeywordBarCollection entry receives the same letter and minigame
                // number, so slot i in both places refers to one keyword.
                ReadLetterMinigameUI.KeywordBarCollection[i].CursiveLetter = info.CursiveLetters[i];
                ReadLetterMinigameUI.KeywordBarCollection[i].MinigameNumber = info.MinigameNumber;
            }
        }

        private IEnumerator CloseLetterWithFade()
        {
            // Both cameras fade to black together, and the wait matches the 1.5-second fade.
            Publish(new CameraFilterCommand { Color = Color.black, Duration = 1.5f });
            Publish(new UICameraFilterCommand { Color = Color.black, Duration = 1.5f });
            yield return new WaitForSeconds(1.5f);

            // Shows the full letter layout again, so the next SetTheLetter starts with all lines
            // visible.
            SetLetterLength(true, 4);
            ReadLetterMinigameUI.ExecuteClose();

            Publish(new FinishMinigameCommand());
            yield return new WaitForSeconds(.1f);

            Publish(new CameraFilterCommand { Color = Color.gray, Duration = 1.5f });
            Publish(new UICameraFilterCommand { Color = Color.gray, Duration = 1.5f });
            // Control is released last, after the fade back has been requested.
            MMTools.Player.BasePlayer.ForceBlockControl = false;
        }

        private IEnumerator ShowFullText()
        {
            // Two-second pause after success before the reveal.
            yield return new WaitForSeconds(2f);

            // The three fades run at once as separate coroutines.
            StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeOut(_keywordBarsCanvasGroup, 1.5f));
            StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeOut(_cursiveLettersCanvasGroup, 1.5f));
            StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_fullText, 1.5f));

            // Waits the same 1.5 seconds, so close is enabled only after the fades' duration has
            // passed.
            yield return new WaitForSeconds(1.5f);
            _closeButton.interactable = true;
        }
    }
}
