/*
 * Runs the number-lock screen: Awake finds the start, hint and lock panels by child path, Bind
 * wires their buttons, and SubscribeEvent listens for the start and popup commands that drive
 * everything else. A StartMinigameCommand stores the answer and minigame number, shows the start
 * prompt and copies both into Dialogue System Lua variables. A ShowPasswordMiniGamePopupCommand
 * opens one hint panel or the lock panel. The four digit texts are the only guess state: plus and
 * minus buttons cycle them, CheckAnswer joins them and starts ShowResult, and success clears the
 * Lua variables. OnLoadGameDataCompleted reads those variables back, so a loaded save can resume
 * the same puzzle.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;

namespace Welravia {
    /// <summary>
    /// Manage UI of FindPassword Minigame.
    /// </summary>
    public class FindPasswordMinigameUIView : FindPasswordMinigameUIViewBase
    {
        /// <summary>
        /// string builder for efficient concatenation.
        /// </summary>
        private System.Text.StringBuilder _sb;

        private const string DOOZY_LOCKPOPUP_NAME = "FindPassword_LockPopup";

        /// <summary>
        /// Indicates the base number (index) for selecting a Minigame assistance message.
        /// </summary>
        private const int MINIGAME_MESSAGE_BASE_NUMBER = 14;

        // Reference to UI panels.
        private GameObject _startPopup;
        private Button _startButton;
        private TMPro.TextMeshProUGUI _guideText;

        // hint popup variables.
        private GameObject _passwordHintPopup;
        private GameObject _passwordHintBookPopup;
        private GameObject _passwordHintMemoPopup;
        private GameObject _passwordHintWoodBoardPopup;

        private TMPro.TextMeshProUGUI _passwordHintBookLeft;
        private TMPro.TextMeshProUGUI _passwordHintBookRight;
        private TMPro.TextMeshProUGUI _passwordHintMemo;
        private TMPro.TextMeshProUGUI _passwordHintWoodBoard;

        private Button _closePasswordHintPopup;

        // callback function set when close hint popup.
        private System.Action _closeHintPopupCallback;

        /// <summary>
        /// Callback function set when Start button is clicked.
        /// </summary>
        public static System.Action OnStartButtonClickCallback;

        // ui depth change callback for close by pressing back button.
        private UnityEngine.Events.UnityAction _uidepthChangeCallback;

        // Popup
        private GameObject _pnlLockPopup;
        private Button _answerCheckButton;
        /// <summary>
        /// One Text per digit, ordered left to right; their strings hold the current guess, and
        /// each must parse as a single digit 0–9 for the plus and minus handlers to change it.
        /// </summary>
        private Text[] _passwordNumbers;
        private Button _closeLockPopupButton;
        private Button[] _minusButtons;
        private Button[] _plusButtons;

        /// <summary>
        /// The expected code, compared as a string against the joined digit texts, so it only
        /// matches when it is exactly four digit characters, leading zeros included.
        /// </summary>
        private string _answer;
        /// <summary>
        /// Sizes the digit lookup in Awake; the button arrays, Bind and CheckAnswer use a fixed
        /// four, so this value must stay equal to four.
        /// </summary>
        private int _passwordLength = 4;
        /// <summary>
        /// Set from the start command or restored from Lua; ShowResult uses it to pick the success
        /// message.
        /// </summary>
        private int _minigameNumber;

        // Coroutine variable.
        private Coroutine _animCoroutine;

        /// <summary>
        /// Variable to check number of trial by player.
        /// </summary>
        private int _trialCount;

        protected override void Awake()
        {
            base.Awake();

            // Shared scratch builder for child paths, digit strings and the joined guess; every
            // use clears it first and calls ToString before the next use, so no text from one use
            // carries into another.
            _sb = new System.Text.StringBuilder();

            // InitStartPopup
            _startPopup = uiContainer.transform.Find("PnlStartPopup").gameObject;
            _startButton = _startPopup.transform.Find("ButtonStart").GetComponent<Button>();
            _guideText = _startPopup.transform.Find("TextGuide").GetComponent<TMPro.TextMeshProUGUI>();

            // Init Image Pop up
            _passwordHintPopup = uiContainer.transform.Find("PnlPasswordHint").gameObject;
            _passwordHintBookPopup = uiContainer.transform.Find("PnlPasswordHint/PnlBook").gameObject;
            _passwordHintBookLeft = _passwordHintBookPopup.transform.Find("HintTextLeft").GetComponent<TMPro.TextMeshProUGUI>();
            _passwordHintBookRight = _passwordHintBookPopup.transform.Find("HintTextRight").GetComponent<TMPro.TextMeshProUGUI>();

            _passwordHintMemoPopup = uiContainer.transform.Find("PnlPasswordHint/PnlMemo").gameObject;
            _passwordHintMemo = _passwordHintMemoPopup.transform.Find("HintText").GetComponent<TMPro.TextMeshProUGUI>();

            _passwordHintWoodBoardPopup = uiContainer.transform.Find("PnlPasswordHint/PnlWoodBoard").gameObject;
            _passwordHintWoodBoard = _passwordHintWoodBoardPopup.transform.Find("HintText").GetComponent<TMPro.TextMeshProUGUI>();

            _closePasswordHintPopup = _passwordHintPopup.GetComponent<Button>();

            // Init Lock Popup
            _pnlLockPopup = uiContainer.transform.Find("PnlLockPopup").gameObject;
            _answerCheckButton = _pnlLockPopup.transform.Find("ButtonCheck").GetComponent<Button>();
            _passwordNumbers = new Text[_passwordLength];
            for (int i = 0; i < _passwordLength; i++)
            {
                // Digit texts are named 1 to 4 under ImageLock/PasswordNumbers, so index i maps to
                // child i + 1; for example, i = 0 finds ImageLock/PasswordNumbers/1.
                _passwordNumbers[i] = _pnlLockPopup.transform.Find(_sb.Clear().Append("ImageLock/PasswordNumbers/").Append(i + 1).ToString()).GetComponent<Text>();
            }
            _closeLockPopupButton = _pnlLockPopup.transform.Find("ButtonBack").GetComponent<Button>();

            _minusButtons = new Button[4];
            _plusButtons = new Button[4];

            // Buttons follow the same numbering with a suffix; for example, i = 2 finds 3Minus and
            // 3Plus, and index i of each array changes the digit at _passwordNumbers[i].
            for (int i = 0; i < 4; i++)
            {
                _sb.Clear().Append("ImageLock/ChangeNumberButtons/").Append(i + 1).Append("Minus");
                _minusButtons[i] = _pnlLockPopup.transform.Find(_sb.ToString()).GetComponent<Button>();
                _sb.Clear().Append("ImageLock/ChangeNumberButtons/").Append(i + 1).Append("Plus");
                _plusButtons[i] = _pnlLockPopup.transform.Find(_sb.ToString()).GetComponent<Button>();
            }
        }

        protected override void Initialize()
        {
            base.Initialize();

            FindPasswordMinigameUI.PopupType = PopupType.NewScreen;

            // Each initialization starts a fresh trial count; ShowResult also resets it on the
            // third failed check.
            _trialCount = 0;

            // initialize UI depth change callback for close by pressing back button.
            _uidepthChangeCallback = null;

            // Area of modification when adding local data to the client in the
            // future.-------------------------------------------------------//

            Localize();

            // ----------------------------------------------------------------//
        }

        public override void OnActive()
        {
            // Moving this view to the last sibling draws it above the other UI siblings.
            base.transform.rectTransform().SetAsLastSibling();
            // call activation event.
            this.Publish(new GameStatusChangeCommand() { NextStatus = GameStatus.Popup });
            // Passes the back-button handler held at this moment; a delegate is passed as a value,
            // so later assignments to the field only reach a later push.
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Push, _uidepthChangeCallback));
        }

        public override void OnInactive()
        {
            // call deactivation event.
            this.Publish(new GameStatusChangeToPrevStatusCommand() { PrevPopupType = BasePopupUI.PopupType });
            // This pop pairs with the push in OnActive.
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
        }

        private void Localize()
        {
            _guideText.text = ResourceManager.Instance.GetLocalizedText("Local_MinigameMessage_Msg_13");
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // Both handlers receive every command of their type; each one filters or switches on
            // fields of the command itself.
            this.OnEvent<ShowPasswordMiniGamePopupCommand>().Subscribe(ShowHintPopup).DisposeWith(this);
            this.OnEvent<StartMinigameCommand>().Subscribe(StartFindPasswordMinigame).DisposeWith(this);
        }

        /// <summary>
        /// set binding funcion.
        /// </summary>
        public override void Bind()
        {
            base.Bind();

            // These handlers use the references found in Awake, so Bind must run after it.
            this.BindButtonToHandler(_startButton, OnStartButtonClicked);
            this.BindButtonToHandler(_closePasswordHintPopup, OnCloseHintPopupClicked);
            this.BindButtonToHandler(_answerCheckButton, CheckAnswer);
            this.BindButtonToHandler(_closeLockPopupButton, OnCloseLockPopupClicked);

            // Each lambda uses a fixed index literal, so every button always targets its own
            // digit.
            this.BindButtonToHandler(_minusButtons[0], () => { PasswordNumberMinus(0); });
            this.BindButtonToHandler(_minusButtons[1], () => { PasswordNumberMinus(1); });
            this.BindButtonToHandler(_minusButtons[2], () => { PasswordNumberMinus(2); });
            this.BindButtonToHandler(_minusButtons[3], () => { PasswordNumberMinus(3); });

            this.BindButtonToHandler(_plusButtons[0], () => { PasswordNumberPlus(0); });
            this.BindButtonToHandler(_plusButtons[1], () => { PasswordNumberPlus(1); });
            this.BindButtonToHandler(_plusButtons[2], () => { PasswordNumberPlus(2); });
            this.BindButtonToHandler(_plusButtons[3], () => { PasswordNumberPlus(3); });

        }

        /// <summary>
        /// start the minigame when the callback that starts the minigame is called.
        /// </summary>
        /// <param name="cmd">event command.</param>
        private void StartFindPasswordMinigame(StartMinigameCommand cmd)
        {
            // Other minigame categories share this command, so anything other than FindPassword is
            // ignored.
            if (cmd.MinigameCategory != MinigameCategory.FindPassword) return;

            _answer = cmd.Password;
            // Hides any lock panel left open and shows the start prompt instead.
            _pnlLockPopup.SetActive(false);
            _startPopup.SetActive(true);
            _minigameNumber = cmd.MinigameNumber;

            // save last minigame info.
            PixelCrushers.DialogueSystem.DialogueLua.SetVariable("LastMinigameCategory", MinigameCategory.FindPassword.ToString());
            // Stored so that OnLoadGameDataCompleted can restore the answer and number after a
            // save is loaded; ShowResult clears these values on success.
            PixelCrushers.DialogueSystem.DialogueLua.SetVariable("LastMinigameNumber", _minigameNumber);
            PixelCrushers.DialogueSystem.DialogueLua.SetVariable("LastMinigameGoal", _answer);

            // Until a popup replaces it, the back-button handler dismisses the start prompt the
            // same way the Start button does.
            _uidepthChangeCallback = OnStartButtonClicked;

            FindPasswordMinigameUI.IsActive = true;

        }

        /// <summary>
        /// show the hint popup of the given hint type.
        /// </summary>
        private void ShowHintPopup(ShowPasswordMiniGamePopupCommand cmd)
        {
            Debug.Log("Hint Popup");
            // Kept until one of the close handlers runs it once and clears it; a newer command
            // overwrites it.
            _closeHintPopupCallback = cmd.CloseCallback;

            StringBuilder sb = new System.Text.StringBuilder();
            // The localization key is this prefix plus the command's key; for example, gdeKey 5
            // gives Local_PasswordHint_5.
            sb.Clear().Append("Local_PasswordHint_").Append(cmd.gdeKey);

            Debug.Log("hint type : " + cmd.hintType);

            switch (cmd.hintType)
            {
                case "Book":
                    {
                        _passwordHintBookLeft.text = ResourceManager.Instance.GetLocalizedText(sb.ToString());
                        // Both book pages are filled from the same key.
                        _passwordHintBookRight.text = ResourceManager.Instance.GetLocalizedText(sb.ToString());
                        _passwordHintBookPopup.SetActive(true);
                        // The backdrop panel and one inner panel must both be active;
                        // OnCloseHintPopupClicked hides all of them together.
                        _passwordHintPopup.SetActive(true);
                        _uidepthChangeCallback = OnCloseHintPopupClicked;
                    }
                    break;
                case "Memo":
                    {
                        _passwordHintMemo.text = ResourceManager.Instance.GetLocalizedText(sb.ToString());
                        _passwordHintMemoPopup.SetActive(true);
                        _passwordHintPopup.SetActive(true);
                        _uidepthChangeCallback = OnCloseHintPopupClicked;
                    }
                    break;
                case "WoodBoard":
                    {
                        _passwordHintWoodBoard.text = ResourceManager.Instance.GetLocalizedText(sb.ToString());
                        _passwordHintWoodBoardPopup.SetActive(true);
                        _passwordHintPopup.SetActive(true);
                        _uidepthChangeCallback = OnCloseHintPopupClicked;
                    }
                    break;
                // LockPopup
                case "Lock":
                    {
                        // The lock panel shows whatever digits it holds; OnCloseLockPopupClicked
                        // resets them to 0, so each opening starts at 0000.
                        _pnlLockPopup.SetActive(true);
                        _uidepthChangeCallback = OnCloseLockPopupClicked;
                    }
                    break;
                // Unknown hint types show nothing, yet the close callback and IsActive are still
                // set.
                default:
                    break;
            }
            FindPasswordMinigameUI.IsActive = true;

        }

        IEnumerator ShowResult(bool comeFromSuccess = false)
        {
            // The one-frame wait makes the result appear a frame after the Check click.
            yield return null;
            if (comeFromSuccess)
            {
                // Minigame Message
                this.Publish(new MinigameMessageCommand { Message = string.Format("MinigameMessage_{0}", (MINIGAME_MESSAGE_BASE_NUMBER + (_minigameNumber - 1))) });
                this.Publish(new PlayEffectSoundCommand { SoundName = "Unlock_02" });
                // A frame passes between the unlock sound and the finish and success events.
                yield return null;
                this.Publish(default(FinishMinigameCommand));
                this.Publish(default(MinigameSuccessEvent));
                // The static start callback is cleared, so a later start prompt does not reuse it.
                OnStartButtonClickCallback = null;
                // save last minigame info.
                PixelCrushers.DialogueSystem.DialogueLua.SetVariable("LastMinigameCategory", string.Empty);
                PixelCrushers.DialogueSystem.DialogueLua.SetVariable("LastMinigameGoal", string.Empty);
                PixelCrushers.DialogueSystem.DialogueLua.SetVariable("LastMinigameNumber", 0);
            }
            else
            {
                this.Publish(new MinigameMessageCommand { Message = "MinigameMessage_17" });
                this.Publish(new PlayEffectSoundCommand { SoundName = "passwordgame_fail_07" });
                // CheckAnswer raises _trialCount on every check, and only this failure branch
                // looks at it, resetting it when a failed check lands on exactly 3; the digits and
                // panel stay as they are.
                if(_trialCount == 3)
                {
                    _trialCount = 0;
                    Debug.Log("비밀번호 미니게임 : 미니게임을 넘기고 싶다면 광고를 보거나 재화를 쓰시게나");
                }
            }
        }
        private void OnStartButtonClicked()
        {
            Debug.Log("OnStartButtonClicked");
            // The static callback may be null; the prompt hides either way.
            if(OnStartButtonClickCallback != null)
            {
                OnStartButtonClickCallback();
            }
            _startPopup.SetActive(false);
            FindPasswordMinigameUI.IsActive = false;
        }

        // 잠금 해제 창 닫기
        private void OnCloseLockPopupClicked()
        {
            // Closing also runs the stored close callback once, because the lock panel is opened
            // through the same popup command as the hints.
            _pnlLockPopup.SetActive(false);

            Debug.Log("OnCloseLockPopupClicked");

            if (_closeHintPopupCallback != null)
            {
                _closeHintPopupCallback();
                _closeHintPopupCallback = null;
            }

            // Resets every digit to 0, so a guess is not kept between openings and the parse in
            // the plus and minus handlers keeps finding a number.
            for (int i = 0; i < _passwordNumbers.Length; ++i)
            {
                _passwordNumbers[i].text = "0";
            }
            FindPasswordMinigameUI.IsActive = false;

        }

        private void OnCloseHintPopupClicked()
        {
            Debug.Log("OnCloseHintPopupClicked");

            // All three inner panels are hidden whichever one was shown, so only the panel named
            // by the next command becomes visible.
            _passwordHintPopup.SetActive(false);
            _passwordHintBookPopup.SetActive(false);
            _passwordHintMemoPopup.SetActive(false);
            _passwordHintWoodBoardPopup.SetActive(false);


            if (_closeHintPopupCallback != null)
            {
                _closeHintPopupCallback();
                _closeHintPopupCallback = null;
            }
            FindPasswordMinigameUI.IsActive = false;
        }

        // Check answer of current uesr response.
        public void CheckAnswer()
        {
            // Joins the four texts left to right; for example, 0, 4, 7, 2 gives 0472, which is
            // compared ordinally with _answer, and a null _answer never matches.
            _sb.Clear().Append(_passwordNumbers[0].text).Append(_passwordNumbers[1].text).Append(_passwordNumbers[2].text).Append(_passwordNumbers[3].text);
            // The count rises before the result coroutine starts, on success as well as failure.
            _trialCount++;
            StartCoroutine(ShowResult(string.Equals(_answer, _sb.ToString())));
        }

        // 숫자 버튼 클릭 리스너
        public void PasswordNumberPlus(int numberIndex)
        {
            int temp = 0;
            // A non-numeric text leaves the digit unchanged and only logs an error.
            if (int.TryParse(_passwordNumbers[numberIndex].text, out temp))
            {
                // Wraps 9 to 0, so the digit stays in 0–9.
                if (++temp > 9)
                {
                    temp = 0;
                }
                _passwordNumbers[numberIndex].text = _sb.Clear().Append(temp).ToString();
            }
            else
            {
                Debug.LogError("int.TryParse fail. check the password text");
            }
        }

        public void PasswordNumberMinus(int numberIndex)
        {
            int temp = 0;
            if (int.TryParse(_passwordNumbers[numberIndex].text, out temp))
            {
                // Wraps 0 to 9, the mirror of PasswordNumberPlus.
                if (--temp < 0)
                {
                    temp = 9;
                }
                _passwordNumbers[numberIndex].text = _sb.Clear().Append(temp).ToString();
            }
            else
            {
                Debug.LogError("int.TryParse fail. check the password text");
            }
        }
        #region LuaLib
        // 세이브 파일 중 한 파일을 불러온 후 호출된다.
        protected override void OnLoadGameDataCompleted()
        {
            base.OnLoadGameDataCompleted();

            // 마지막으로 접했던 미니게임이 이 비밀번호 미니게임이였다면 답안, 미니게임넘버 불러오기
            PixelCrushers.DialogueSystem.Lua.Result minigameCategoryResult = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastMinigameCategory");
            // Restores only when the saved category is FindPassword; any other or empty category
            // leaves the current answer and number untouched.
            if (string.Equals(minigameCategoryResult.AsString, MinigameCategory.FindPassword.ToString()))
            {
                _answer = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastMinigameGoal").AsString;
                // These are the values StartFindPasswordMinigame wrote; after a success they hold
                // an empty string and 0, but the category check skips them then.
                _minigameNumber = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastMinigameNumber").AsInt;

                Debug.LogFormat("Last Minigame goal : {0}, number : {1}", _answer, _minigameNumber);
                // An empty or nil answer is only logged as a warning, and loading continues.
                if (MMTools.IsNullOrEmptyOrNil(_answer)) Debug.LogWarning("answer is nil in Lua Variable. Check");
            }
        }
        #endregion
    }
}
