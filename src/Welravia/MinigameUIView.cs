/*
 * Runs the minigame overlay: a narration panel that fades in and out, a 3-2-1 countdown, a
 * per-second timer, a press-count goal, and the Behavior Designer trees for the runaway and chase
 * minigames. Bus events drive every step. PrepareMinigameCommand runs the countdown, calls the
 * start callback and stores the game-over callback. SetMinigameTimerCommand starts the timer, and
 * when it runs out, MinigameTimeupEvent comes back here as a failure, which publishes
 * MinigameOverEvent and plays the fade-to-black failure sequence before the stored callback runs.
 * The success paths end the timer without a failure event and clear both callbacks. A failure
 * leaves a flag set, so the next prepare can show a retry message first.
 */
using System.Text;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using uFrame.Kernel;
using DG.Tweening;
using BehaviorDesigner.Runtime;

namespace Welravia
{
    public class MinigameUIView : MinigameUIViewBase
    {
        #region Variables
        const string DOOZY_RESULTBAR_NAME = "ResultBar";
        /// <summary>
        /// Sound requested once at the start of each 3-2-1 countdown.
        /// </summary>
        const string READY_SOUND_NAME = "Minigame_ReadySound_04";
        const float _backAlphaMax = 0.392156863f; // 100/255
        const float _fadeDuration = 1f;
        const float _defaultDuration = 1f;
        /// <summary>
        /// Seconds a message stays up before the flow continues; the failure sequence also uses it
        /// as the camera fade duration.
        /// </summary>
        const float _messageWaitTime = 1.5f;

        /// <summary>
        /// Shared builder for the countdown child names and the goal text; each use calls Clear
        /// first.
        /// </summary>
        System.Text.StringBuilder _sb;

        // 미니게임 Message 처리
        UnityEngine.UI.Image _uiBack;
        TMPro.TextMeshProUGUI _narrationText;
        /// <summary>
        /// Non-null while a message sequence is running; the sequence sets it back to null when it
        /// finishes.
        /// </summary>
        UnityEngine.Coroutine _runninigCoroutine;
        /// <summary>
        /// Handle of the most recently started fade, kept so ShowMessage can stop it together with
        /// the sequence.
        /// </summary>
        UnityEngine.Coroutine _fadeCoroutine;
        /// <summary>
        /// Static hook invoked while the screen is black during the failure sequence; GoalSuccess
        /// clears it.
        /// </summary>
        public static System.Action CallbackBetweenFade;

        // 미니게임 Timer 처리
        UnityEngine.GameObject _timerPanel;
        UnityEngine.GameObject _pnlTimer;
        UnityEngine.UI.Text _timerText;
        UnityEngine.Animator _timerAnim;
        /// <summary>
        /// Seconds left on the timer; each tick of UpdateMinigameTimer takes 1 off it.
        /// </summary>
        float _remainTime;
        UnityEngine.Coroutine _timerUpdateCoroutine;
        UnityEngine.UI.Text _goalText;
        UnityEngine.GameObject _prepareTime;
        /// <summary>
        /// Countdown digits: index 0 holds child "3", index 1 holds "2" and index 2 holds "1".
        /// </summary>
        Transform[] _seconds;

        // 시간 초과 후 행동 처리
        System.Action _gameoverCallback;
        /// <summary>
        /// Set to true by PlayMinigameFail and to false by StartMinigameHandler and GoalSuccess.
        /// </summary>
        bool _isMinigameFailed;  // 미니게임 실패하면 PrepareMinigame에 메세지 메꾼다
        #endregion

        #region ScreenRunaway, Chasing Minigame Variables
        GameObject _runaway;
        Behavior _runawayManagerTree;

        GameObject _chasing;
        /// <summary>
        /// Chase trees indexed by their Group value; StartChasingMinigame maps a 1-based minigame
        /// number onto it.
        /// </summary>
        Behavior[] _chasingManagerTrees;
        #region 도망치기 미니게임
        // 도망치기를 할 때에는 BT No. 1 밖에 쓰지 않으므로 일단 Behavior 로 놔두고 나중에 추가될 경우 어레이로 수정할 것.
        #endregion

        #region 추격전 미니게임
        // 추격전은 판이 여러개이다. 그러므로 단수의 Behavior 가 아닌, 복수의 Behavior[] 가 필요하다.
        // BT 는 한 개의 주인(?) 밑에 계속 달려있는다. 그리고 추가한 순서대로 0~3번 인덱스에 할당된다.
        #endregion
        #endregion

        #region GameGoal Controller Variables
        int _goalMaxCount;
        /// <summary>
        /// Count of goal hits; compared against _goalMaxCount in GoalCountUp, and both are zeroed
        /// by EndMinigameTimer.
        /// </summary>
        int _goalCount;

        /// <summary>
        /// Category of the current start command; it decides which trees
        /// EndChasingAndRunawayMinigame turns off, and is then reset to None.
        /// </summary>
        MinigameCategory _minigameCategory;
        #endregion

        #region Unity Life Cycle
        protected override void Awake()
        {
            base.Awake();
            _sb = new System.Text.StringBuilder();

            // Message Part
            _uiBack = transform.Find("Panel").GetComponent<UnityEngine.UI.Image>();
            _narrationText = _uiBack.transform.Find("TextBoundary/Text").GetComponent<TMPro.TextMeshProUGUI>();
            // Panel and text start fully transparent, so the first fade-in runs from alpha 0.
            _uiBack.color = new Color(0, 0, 0, 0);
            _narrationText.color = new Color(1f, 1f, 1f, 0f);

            // Timer Part
            _timerPanel = transform.Find("TimerPanel").gameObject;
            _pnlTimer = _timerPanel.transform.Find("PnlTimer").gameObject;
            _timerText = _pnlTimer.transform.Find("Time").GetComponent<UnityEngine.UI.Text>();
            _timerAnim = _timerText.gameObject.GetComponent<Animator>();
            _goalText = _timerPanel.transform.Find("GoalText").GetComponent<UnityEngine.UI.Text>();

            _prepareTime = _timerPanel.transform.Find("PrepareTime").gameObject;
            _seconds = new Transform[3];
            for(int i = 0; i < 3; ++i)
            {
                // 3-i gives the child names "3", "2", "1" for i = 0, 1, 2, which is the order the
                // countdown shows them.
                _sb.Clear().Append(3-i);
                _seconds[i] = _prepareTime.transform.Find(_sb.ToString());
            }

            _timerText.text = null;
            _goalText.text = null;

            // ChasingManager & RunawayManager Part
            _runaway = transform.Find("Runaway").gameObject;
            _runawayManagerTree = _runaway.transform.GetComponent<BehaviorTree>();
 
            _chasing = transform.Find("Chasing").gameObject;
            _chasingManagerTrees = new Behavior[4]; // 추격전은 판이 여러개이다. 여기에서는 일단 Iduna 와의 추격전 포함해서 총 4개
            // The loop below reads four entries, so Chasing must hold at least four BehaviorTree
            // components.
            Behavior[] chasingBehaviors = _chasing.transform.GetComponentsInChildren<BehaviorTree>();
            for(int i = 0; i < 4; i++)
            {
                // Slot i is filled only when the i-th tree found has Group i; with groups 0,1,2,3
                // in hierarchy order all four slots fill, and any mismatch leaves that slot null.
                if(chasingBehaviors[i].Group == i) { _chasingManagerTrees[i] = chasingBehaviors[i]; }
            }
        }
        #endregion

        #region Event Registration
        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // Subscribe To LanguageChangedEvent
            this.OnEvent<LanguageChangedEvent>().Subscribe(_ => LocalizeUI()).DisposeWith(this);

            // Subscribe To MinigameMessageCommand
            this.OnEvent<MinigameMessageCommand>().Subscribe(a => ShowMessage(a.Message, _defaultDuration)).DisposeWith(this);

            // Timer & Goal Event
            this.OnEvent<SetMinigameTimerCommand>().Subscribe(a => StartMinigameTimer(a)).DisposeWith(this);     // 타이머 시작
            this.OnEvent<SetMinigameGoalCommand>().Subscribe(a => SetMinigameGoalHandler(a)).DisposeWith(this); // 목표 카운트 설정
            // Time-up passes false, so EndMinigameTimer publishes MinigameOverEvent and the
            // failure sequence starts.
            this.OnEvent<MinigameTimeupEvent>().Subscribe(_ => EndMinigameTimer(false)).DisposeWith(this);       // 타이머 끝, 실패
            // Finish passes true, so the timer ends with no failure event.
            this.OnEvent<FinishMinigameCommand>().Subscribe(_ => EndMinigameTimer(true)).DisposeWith(this);      // 타이머 끝, 성공

            // (Controller) PrepareMinigameCommand, MinigameOverEvent
            // (Channel) MinigameSuccessEvent
            this.OnEvent<PrepareMinigameCommand>().Subscribe(a => StartCoroutine(PrepareMiniGame(a))).DisposeWith(this);     // 준비되면
            this.OnEvent<MinigameOverEvent>().Subscribe(a => StartCoroutine(PlayMinigameFail(a))).DisposeWith(this);         // 실패했을 때
            this.OnEvent<MinigameSuccessEvent>().Subscribe(_ => GoalSuccess()).DisposeWith(this);                            // 성공했을 때

            this.OnEvent<StartMinigameCommand>().Subscribe(StartMinigameHandler).DisposeWith(this);
            // Only the tree at index 2 has the FinishChasing handler, which turns off the chase or
            // runaway trees.
            _chasingManagerTrees[2].RegisterEvent("FinishChasing", EndChasingAndRunawayMinigame); // 추격 미니게임
        }
        #endregion

        #region Bind
        public override void Bind()
        {
            base.Bind();
        }
        #endregion

        #region Control UI
        protected override void Initialize()
        {
            base.Initialize();
            LocalizeUI();
            // The narration panel stays hidden until ShowMessage turns it on.
            _uiBack.gameObject.SetActive(false);
        }
        void LocalizeUI()
        {
            return;
        }
        #endregion

        #region Handler
        void StartMinigameHandler(StartMinigameCommand cmd)
        {
            Debug.Log("StartMinigame");

            // Stored so EndChasingAndRunawayMinigame knows which trees to turn off; the failure
            // flag is cleared so a new start is not treated as a retry.
            _minigameCategory = cmd.MinigameCategory;
            _isMinigameFailed = false;

            switch (cmd.MinigameCategory)
            {
                // 도망치기 미니게임일 때
                case MinigameCategory.Runaway:
                    // Publishes the manager object into the Behavior Designer global variable so
                    // the trees can reach it; this needs the global "RunawayManager" to exist as a
                    // SharedGameObject.
                    SharedGameObject globalRunawayManager = GlobalVariables.Instance.GetVariable("RunawayManager") as SharedGameObject;
                    globalRunawayManager.Value = _runaway.gameObject;
                    _runaway.SetActive(true);
                    _runawayManagerTree.EnableBehavior();
                    break;

                // 추격전 미니게임일 때
                case MinigameCategory.Chase:
                    SharedGameObject globalChasingManager = GlobalVariables.Instance.GetVariable("ChasingManager") as SharedGameObject;
                    globalChasingManager.Value = _chasing.gameObject;
                    _chasing.SetActive(true);
                    // Chase starts through a coroutine because it waits a frame between enabling a
                    // tree and sending its start event.
                    StartCoroutine(StartChasingMinigame(cmd.MinigameNumber));
                    break;
            }
        }

        IEnumerator StartChasingMinigame(int minigameNumber)
        {
            // minigameNumber is 1-based; valid values run from 1 to the array length (4). For
            // example, 0 maps to index -1 and is rejected.
            if(minigameNumber - 1 < 0 || minigameNumber - 1 >= _chasingManagerTrees.Length)
            {
                Debug.LogError("Wrong Minigame Number. Plz input 1 or 2");
                yield break;
            }

            Debug.Log("??");
            _chasingManagerTrees[minigameNumber - 1].enabled = true;
            _chasingManagerTrees[minigameNumber - 1].EnableBehavior();

            // The start event is sent one frame after the tree is enabled, not in the same frame.
            yield return null;

            // For example, minigameNumber 2 enables index 1 and sends it "Chasing2".
            _chasingManagerTrees[minigameNumber -1].SendEvent(string.Format("Chasing{0}", minigameNumber));
        }

        void EndChasingAndRunawayMinigame()
        {
            Debug.Log("End me plz");

            switch (_minigameCategory)
            {
                // 추격전일 때
                case MinigameCategory.Chase:
                    Debug.Log("Turn off chasing tree");
                        // Turns off every chase tree, not only the one that was started.
                        for (int i = 0; i < _chasingManagerTrees.Length; ++i)
                        {
                            _chasingManagerTrees[i].DisableBehavior();
                            _chasingManagerTrees[i].enabled = false;
                        }
                    break;


                // 도망치기일 때
                case MinigameCategory.Runaway:
                    _runawayManagerTree.DisableBehavior();
                    _runawayManagerTree.enabled = false;
                    break;
            }

            // 카테고리 초기화
            _minigameCategory = MinigameCategory.None;
        }

        IEnumerator PrepareMiniGame(PrepareMinigameCommand cmd)
        {
            Debug.Log("PrepareMinigame");

            // 미니게임 실패 후에 초기화되기 전에 어떤 문구를 띄워야 할 때
            if (_isMinigameFailed && !string.IsNullOrEmpty(cmd.MessageAfterGameOver))
            {
                this.Publish(new MinigameMessageCommand { Message = cmd.MessageAfterGameOver });
                yield return new WaitForSeconds(_messageWaitTime);
            }

            // 3, 2, 1 후 Start
            yield return StartCoroutine(PrepareSeconds());

            // 시작할 때 호출해야 하는게 있으면 호출. 이 시점에서 타이머 시작, 미니게임 시작
            Debug.Log("Prepare ends");
            // The start callback runs only after the countdown ends, so the game and its timer
            // begin after "1".
            if (cmd.MinigameStartCallback != null)
            {
                cmd.MinigameStartCallback();
            }

            // 미니게임 실패 후에 할 행동. 없으면 nul
            if (cmd.MinigameOverCallback != null)
            {
                // Overwritten on every prepare; the else branch clears a callback left over from
                // the previous round.
                _gameoverCallback = cmd.MinigameOverCallback;
            }
            else
            {
                _gameoverCallback = null;
            }
        }

        IEnumerator PrepareSeconds()
        {
            _timerPanel.SetActive(true);
            _prepareTime.SetActive(true);

            this.Publish(new PlayEffectSoundCommand { SoundName = READY_SOUND_NAME });

            for (int i = 0; i < 3; ++i)
            {
                // Kills any leftover tween on the digit, then punches it for 1 second while it is
                // visible.
                _seconds[i].DOKill();
                _seconds[i].gameObject.SetActive(true);
                _seconds[i].DOPunchScale(new Vector3(0.5f, 0.5f, 0), 1, 5, 0).SetAutoKill(true);
                yield return new WaitForSeconds(1f);
                _seconds[i].gameObject.SetActive(false);
                // Restores the normal scale so the next countdown does not begin from a distorted
                // digit.
                _seconds[i].localScale = new Vector3(1, 1, 1);
            }

            _prepareTime.SetActive(false);
            // Hides the timer panel again; StartMinigameTimer turns it back on when the timer
            // starts.
            _timerPanel.SetActive(false);
        }

        IEnumerator PlayMinigameFail(MinigameOverEvent cmd)
        {
            Debug.Log("GameOver");

            // The next PrepareMiniGame reads this flag to decide whether to show its retry
            // message.
            _isMinigameFailed = true;

            if(!string.IsNullOrEmpty(cmd.MinigameMessageKey))
            {
                Debug.Log("MinigameOver Message");
                // 미니게임 오버 메세지 출력
                this.Publish(new MinigameMessageCommand { Message = cmd.MinigameMessageKey });
                yield return new WaitForSeconds(_messageWaitTime);
            }

            // 연출 FadeIn
            this.Publish<CameraFilterCommand>(new CameraFilterCommand { Color = Color.black, Duration = _messageWaitTime });
            // World and UI camera filters both fade to black over 1.5 s; the wait below ends 0.1 s
            // before that fade completes.
            this.Publish<UICameraFilterCommand>(new UICameraFilterCommand { Color = Color.black, Duration = _messageWaitTime });
            yield return new WaitForSeconds(_messageWaitTime - .1f);

            if (CallbackBetweenFade != null)
            {
                CallbackBetweenFade.Invoke();
            }

            // 강제 종료
            EndMinigameTimer(true);

            yield return new WaitForSeconds(0.1f);

            // 연출 FadeOut
            this.Publish<CameraFilterCommand>(new CameraFilterCommand { Color = Color.gray, Duration = _messageWaitTime });
            // Fades both filters to gray over another 1.5 s while the UI is reset.
            this.Publish<UICameraFilterCommand>(new UICameraFilterCommand { Color = Color.gray, Duration = _messageWaitTime });
            yield return new WaitForSeconds(_messageWaitTime);

            // Runs the callback stored by PrepareMiniGame after the fade-out; it is null if the
            // prepare gave none or GoalSuccess cleared it.
            if (_gameoverCallback != null)
            {
                _gameoverCallback();

            }
        }
        #endregion

        #region Minigame Narration Message Part
        public void ShowMessage(string messageId, float duration)
        {
            // messageId is a game-data key; the record's message field is then used as a
            // localization key.
            var data = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_MinigameMessageData>(messageId);

            if (data == null)
            {
                Debug.Log("no minigame message : " + messageId);
                return;
            }

            // A running sequence is stopped only when both handles are set; the panel keeps its
            // partial alpha, and the new Fade starts from that value.
            if(_runninigCoroutine != null && _fadeCoroutine != null)
            {
                StopCoroutine(_runninigCoroutine);
                StopCoroutine(_fadeCoroutine);
                _runninigCoroutine = null;
            }
           
            _runninigCoroutine = StartCoroutine(ShowMessageSequence(data.message, duration));
        }

        IEnumerator ShowMessageSequence(string message, float duration)
        {
            string localizedMessage = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(message);

            Debug.Log(message + " : " + localizedMessage);

            _uiBack.gameObject.SetActive(true);
            _narrationText.text = localizedMessage;

            // Shown time is 1 s fade-in, plus duration, plus 1 s fade-out; with the default
            // duration of 1 that is about 3 s.
            yield return _fadeCoroutine = StartCoroutine(Fade(true, _fadeDuration));

            yield return new WaitForSeconds(duration);

            yield return _fadeCoroutine = StartCoroutine(Fade(false, _fadeDuration));

            _uiBack.gameObject.SetActive(false);

            _runninigCoroutine = null;
        }

        /// <summary>
        /// Moves both alphas from their current values to the target each frame. Mathf.Lerp clamps
        /// step to 1, so the frame that passes duration lands exactly on the target: fading in
        /// gives the background 100/255 and the text 1.
        /// </summary>
        IEnumerator Fade(bool fadeIn, float duration)
        {
            Color backColor = _uiBack.color;
            float from_back = backColor.a;
            float to_back = fadeIn == true ? _backAlphaMax : 0f;

            float from_text = _narrationText.color.a;
            float to_text = fadeIn == true ? 1f : 0f;

            // fade
            float elapsedTime = 0f;
            while (elapsedTime < duration)
            {
                elapsedTime += Time.deltaTime;

                float step = elapsedTime / duration;

                Color bC = _uiBack.color;
                var tC = _narrationText.color;
                bC.a = Mathf.Lerp(from_back, to_back, step);
                tC.a = Mathf.Lerp(from_text, to_text, step);

                _uiBack.color = bC;
                _narrationText.color = tC;

                yield return null;
            }
        }
        #endregion

        #region Minigame Timer Part
        public void StartMinigameTimer(SetMinigameTimerCommand cmd)
        {
            // Starting again replaces any countdown already running.
            _remainTime = cmd.Time;

            if(_timerUpdateCoroutine != null)
            {
                StopCoroutine(_timerUpdateCoroutine);
            }

            _timerUpdateCoroutine = StartCoroutine(UpdateMinigameTimer());
            _timerPanel.SetActive(true);
            _pnlTimer.SetActive(true);
        }

        public IEnumerator UpdateMinigameTimer()
        {
            float updatePeriod = 1f;

            while (_remainTime > 0)
            {
                Debug.Log(" remain Time : " + (int)_remainTime);
                // Whole minutes and seconds; for example, 75 shows "1:15". A fractional time is
                // truncated, so 2.5 shows "0:02".
                _timerText.text = string.Format("{0}:{1:00}", (int)_remainTime / 60, (int)_remainTime % 60);
                _remainTime -= updatePeriod;

                // The check runs after the decrement, so blinking starts on the tick that shows
                // "0:11".
                if (_remainTime <= 10)
                {
                    _timerAnim.SetBool("Blink", true);
                }

                yield return new WaitForSeconds(updatePeriod);

                // At 1 the timer shows "0:01", drops to 0, waits a second and exits, so "0:00"
                // never appears for whole numbers; 2.5 shows 0:02, 0:01 and 0:00 over 3 seconds.
                if (_remainTime <= 0) break;
            }

            // This event returns through SubscribeEvent as EndMinigameTimer(false), which starts
            // the failure flow.
            this.Publish(default(MinigameTimeupEvent));
        }
        #endregion

        #region Goal Part
        public void SetMinigameGoalHandler(SetMinigameGoalCommand cmd)
        {
            // Goal types other than these two are ignored.
            switch(cmd.ControlCommand)
            {
                case MinigameGoalType.SetMaxCount:
                    SetGoalMaxCount(cmd.Value);
                    break;

                case MinigameGoalType.GoalCountUp: 
                    GoalCountUp(cmd.Value);
                    break;
            }
        }
        public void SetGoalMaxCount(int maxCount)
        {
            _goalMaxCount = maxCount;
            // Setting a new maximum also resets the count to zero.
            _goalCount = 0;

            // For example, a maximum of 10 produces "10 번 누르세요 !".
            _goalText.text = _sb.Clear().Append(_goalMaxCount).Append(" 번 누르세요 !").ToString();
            _goalText.gameObject.SetActive(true);
        }

        public void GoalCountUp(int count = 1)
        {
            _goalCount += count;

            // With a maximum of 5, the fifth count-up of 1 reaches 5 and succeeds; after
            // EndMinigameTimer resets the maximum to 0, any count-up succeeds.
            if(_goalCount >= _goalMaxCount)
            {
                GoalSuccess();
            }
        }

        public void GoalSuccess()
        {
            Debug.Log("Success");

            // Ends the timer without a failure event, then clears the failure flag and both
            // callbacks, so a later failure sequence runs nothing unless a new prepare stores one.
            EndMinigameTimer(true);
            _isMinigameFailed = false;
            CallbackBetweenFade = null;
            _gameoverCallback = null;
        }
        #endregion

        #region Minigame Timer Part
        /// <summary>
        /// comeFromSuccess defaults to false, which counts as a failure and publishes
        /// MinigameOverEvent.
        /// </summary>
        public void EndMinigameTimer(bool comeFromSuccess = false)
        {
            Debug.Log("End Timer");

            if(_timerUpdateCoroutine != null)
            {
                StopCoroutine(_timerUpdateCoroutine);
            }

            // comeFromSuccess should be false when goalcount is less than goalmaxcount
            // or when command is failed to end minigame 
            if (!comeFromSuccess)
            {
                this.Publish(default(MinigameOverEvent));
            }

            // Resets the time, text, blink, goal and panels whether the minigame succeeded or
            // failed.
            _remainTime = 0;
            _timerText.text = null;
            _timerAnim.SetBool("Blink", false);

            _goalText.text = null;
            _goalText.gameObject.SetActive(false);

            _goalMaxCount = 0;
            _goalCount = 0;

            _timerPanel.SetActive(false);
            _pnlTimer.SetActive(false);
        }
        #endregion

        #region Minigame Achievement Part
        void CheckMinigameAchievement()
        {
            return;
        }
        #endregion
    }

}
