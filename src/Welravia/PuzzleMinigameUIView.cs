/*
 * Runs a drag-and-drop matching minigame: the player drags one of four images, one answer and
 * three wrong, onto a question image. A StartMinigameCommand for the puzzle category stores the
 * timer and try count, resets the board and shows a guide popup; the start button hides the guide,
 * shows the board and publishes the timer. Gesture callbacks move the picked image under the touch
 * and, on release, raycast for an object whose name contains "Question". Dropping the answer plays
 * a success sequence that closes the view, while a wrong image costs one try and slides back.
 */
using Better.Dictionaries;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using mFPSPlugin;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Component = UnityEngine.Component;
using Object = UnityEngine.Object;
using StringBuilder = System.Text.StringBuilder;

namespace Welravia
{
    public class PuzzleMinigameUIView : PuzzleMinigameUIViewBase
    {
        /// <summary>
        /// Number of board slots (Pos1 to Pos4) and of draggable images; SetRandomPosition indexes
        /// both with 0 to 3.
        /// </summary>
        private const int MAX_RANDOM_POS_COUNT = 4;
        /// <summary>
        /// Seconds the background burn shader value takes to ramp from 0 to 1 during the success
        /// sequence.
        /// </summary>
        private const float BURNING_SHADER_TIME = 4f;
        /// <summary>
        /// Seconds a wrongly dropped image rests at the compare position before sliding back.
        /// </summary>
        private const float IMAGE_COMPARE_WAIT_TIME = 1.5f;
        private const float GAME_MESSAGE_WAIT_TIME = 0.5f;
        private const float IMAGE_FADEOUT_TIME = 1f;
        private const float IMAGE_TWEENMOVE_TIME = 1f;

        private Image _backgroundImage;

        private GameObject _pnlGuidePopup;
        private TextMeshProUGUI _guideText;
        private Button _startButton;
        private TextMeshProUGUI _startText;

        private GameObject _gameBoard;
        private Image _questionImage;
        private Vector3 _questionImageOriginPos;
        private Image _answerImage;
        private QuickDrag _answerQuickDrag;
        private Image _wrong0Image;
        private QuickDrag _wrong0QuickDrag;
        private Image _wrong1Image;
        private QuickDrag _wrong1QuickDrag;
        private QuickDrag _wrong2QuickDrag;
        private Image _wrong2Image;

        private Transform[] _randomPositions;

        private Transform _successQuestionPosition;
        private Transform _successAnswerPosition;
        private Transform _compareImagePos;

        private Camera _uiCamera;
        private GameObject _itemBeingDragged;
        /// <summary>
        /// Local position of the dragged image when the drag began; restored on a missed drop and
        /// tweened back to after a wrong drop.
        /// </summary>
        private Vector3 _startPos;
        /// <summary>
        /// Reused buffer for the EventSystem raycast done at drag end.
        /// </summary>
        private List<RaycastResult> _hitResults;

        /// <summary>
        /// Set when time runs out during a game, which makes drag end treat every drop as a miss;
        /// cleared again by InitializePuzzleMinigame.
        /// </summary>
        private bool _blockAnyTouch;
        /// <summary>
        /// True from initialization until the success sequence finishes; the time-up handler only
        /// acts while it is set.
        /// </summary>
        private bool _isPuzzleMinigameStart;

        /// <summary>
        /// Tries left, taken from the command's Goal and reduced by one on each wrong drop.
        /// </summary>
        private int _remainTryCount;

        /// <summary>
        /// Seconds from the start command; zero or less means StartPuzzleMinigame publishes no
        /// timer command.
        /// </summary>
        private float _timer;

        public PuzzleMinigameUIView()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            _backgroundImage = uiContainer.GetComponent<Image>();

            this._pnlGuidePopup = uiContainer.transform.Find("PnlGuidePopup").gameObject;

            this._guideText = this._pnlGuidePopup.transform.Find("TextGuide").GetComponent<TextMeshProUGUI>();
            this._startButton = this._pnlGuidePopup.transform.Find("ButtonStart").GetComponent<Button>();
            this._startText = this._startButton.transform.Find("TextStart").GetComponent<TextMeshProUGUI>();

            this._gameBoard = uiContainer.transform.Find("GameBoard").gameObject;
            this._questionImage = this._gameBoard.transform.Find("ImageQuestion").GetComponent<Image>();
            // Saved once so InitializeImages can return the question image after the success tween
            // has moved it.
            _questionImageOriginPos = _questionImage.transform.localPosition;
            this._answerImage = this._gameBoard.transform.Find("ImageAnswer").GetComponent<Image>();
            this._answerQuickDrag = this._answerImage.transform.GetComponent<QuickDrag>();
            this._wrong0Image = this._gameBoard.transform.Find("ImageWrong0").GetComponent<Image>();
            this._wrong0QuickDrag = this._wrong0Image.transform.GetComponent<QuickDrag>();
            this._wrong1Image = this._gameBoard.transform.Find("ImageWrong1").GetComponent<Image>();
            this._wrong1QuickDrag = this._wrong1Image.transform.GetComponent<QuickDrag>();
            this._wrong2Image = this._gameBoard.transform.Find("ImageWrong2").GetComponent<Image>();
            this._wrong2QuickDrag = this._wrong2Image.transform.GetComponent<QuickDrag>();

            // Scene-wide lookup of an object named UICamera, used by OnDrag to turn screen
            // coordinates into world positions.
            _uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();

            _hitResults = new List<RaycastResult>();

            this._randomPositions = new Transform[MAX_RANDOM_POS_COUNT];
            for (int i = 0; i < MAX_RANDOM_POS_COUNT; ++i)
            {
                // Slot index i maps to the child named Pos{i+1}, so index 0 is Pos1.
                this._randomPositions[i] = this._gameBoard.transform.Find($"Pos{i + 1}");
            }

            this._successQuestionPosition = _gameBoard.transform.Find("QuestionSuccessPos");
            this._successAnswerPosition = this._gameBoard.transform.Find("AnswerSuccessPos");

            this._compareImagePos = _gameBoard.transform.Find("CompareImagePos");
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(this._startButton, StartPuzzleMinigame);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<StartMinigameCommand>().Where(cmd => cmd.MinigameCategory == MinigameCategory.Puzzle).Subscribe(cmd =>
            {
                _timer = cmd.Timer;
                _remainTryCount = cmd.Goal;

                InitializePuzzleMinigame();
            }).DisposeWith(this);

            this.OnEvent<MinigameTimeupEvent>().Where(_ => this._isPuzzleMinigameStart).Subscribe(_ =>
            {
                this._blockAnyTouch = true;
            }).DisposeWith(this);
        }
        protected override void Initialize()
        {
            base.Initialize();

            Localize();
        }

        private void Localize()
        {
            this._guideText.text = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_PuzzleGame_GuideText);
        }

        private void StartPuzzleMinigame()
        {
            this._pnlGuidePopup.SetActive(false);
            this._gameBoard.SetActive(true);

            if (this._timer > 0)
            {
                this.Publish(new SetMinigameTimerCommand() { Time = _timer });
            }
        }

        private void InitializePuzzleMinigame()
        {
            Debug.Log("Init Puzzle Minigame");

            this._gameBoard.SetActive(false);
            this._pnlGuidePopup.SetActive(true);

            this._isPuzzleMinigameStart = true;
            this._blockAnyTouch = false;

            // Hands this method to MinigameUIView as CallbackBetweenFade, so whatever invokes that
            // callback reruns this full reset.
            MinigameUIView.CallbackBetweenFade = InitializePuzzleMinigame;

            // Re-enables dragging, which a drop, the last failed try or the success sequence
            // leaves disabled.
            SetQuickDragActive(true);
            SetPlayerForceBlockControl(true);

            InitializeImages();

            ExecuteShow();

            // EasyTouch UI compatibility is switched off for the duration of the game and switched
            // back on at the end of the success sequence.
            EasyTouch.SetUICompatibily(false);
        }

        private void InitializeImages()
        {
            // Undoes the success sequence's effects: the burn value goes back to 0 and the three
            // wrong images, which were faded out, return to full alpha.
            this._backgroundImage.material.SetFloat("_Burn_Value_1", 0);

            this._wrong0Image.color = new Color(_wrong0Image.color.r, _wrong0Image.color.g, _wrong0Image.color.b, 1);
            this._wrong1Image.color = new Color(_wrong1Image.color.r, _wrong1Image.color.g, _wrong1Image.color.b, 1);
            this._wrong2Image.color = new Color(_wrong2Image.color.r, _wrong2Image.color.g, _wrong2Image.color.b, 1);
            this._questionImage.transform.localPosition = this._questionImageOriginPos;

            SetRandomPosition();
        }

        private void SetPlayerForceBlockControl(bool shouldBlock)
        {
            MMTools.Player.BasePlayer.ForceBlockControl = shouldBlock;

            if (shouldBlock)
            {
                MMTools.Player.StopMove();
            }
        }

        private void SetRandomPosition()
        {
            System.Random rand = new System.Random();

            // Sorting 0 to 3 by random keys yields a permutation, so each image gets a distinct
            // slot; for [2,0,3,1] the answer goes to Pos3, wrong0 to Pos1, wrong1 to Pos4 and
            // wrong2 to Pos2.
            List<int> numberBag = Enumerable.Range(0, 4).OrderBy(i => rand.Next()).Take(MAX_RANDOM_POS_COUNT).ToList();

            _answerImage.transform.localPosition = this._randomPositions[numberBag[0]].localPosition;
            _wrong0Image.transform.localPosition = this._randomPositions[numberBag[1]].localPosition;
            _wrong1Image.transform.localPosition = this._randomPositions[numberBag[2]].localPosition;
            _wrong2Image.transform.localPosition = this._randomPositions[numberBag[3]].localPosition;
        }

        private IEnumerator PlaySuccessDirection(float duration)
        {
            Debug.Log("success");

            this._itemBeingDragged = null;
            
            float _burnValue = 0;
            float elapsedTime = 0;

            Publish(new MinigameMessageCommand{Message = "MinigameMessage_47"});

            Publish(new MinigameSuccessEvent());

            // Both move tweens run alongside the fades below rather than being awaited.
            _answerImage.transform.DOLocalMove(_successAnswerPosition.transform.localPosition, IMAGE_TWEENMOVE_TIME);
            _questionImage.transform.DOLocalMove(_successQuestionPosition.transform.localPosition, IMAGE_TWEENMOVE_TIME);

            StartCoroutine(MMHelper.Instance.FadeOut(_wrong1Image, IMAGE_FADEOUT_TIME));
            StartCoroutine(MMHelper.Instance.FadeOut(_wrong2Image, IMAGE_FADEOUT_TIME));
            // Only the wrong0 fade is awaited; the three fades share one duration, so they finish
            // together.
            yield return StartCoroutine(MMHelper.Instance.FadeOut(_wrong0Image, IMAGE_FADEOUT_TIME));


            // The burn value ramps with scaled Time.deltaTime; with duration 4, one second in
            // gives 1 / 4 = 0.25.
            while (elapsedTime < duration)
            {
                this._backgroundImage.material.SetFloat("_Burn_Value_1", _burnValue);

                _burnValue = Mathf.Clamp01(elapsedTime / duration);

                elapsedTime += Time.deltaTime;
                yield return null;
            }

            // Teardown order: hide the board, close the view, release the player, announce the
            // finish, then clear the running flag and restore EasyTouch.
            this._gameBoard.SetActive(false);
            
            ExecuteClose();

            SetPlayerForceBlockControl(false);
            Publish(new FinishMinigameCommand());

            this._isPuzzleMinigameStart = false;

            EasyTouch.SetUICompatibily(true);
        }

        private IEnumerator PlayFailDirection()
        {
            // The wrong image is snapped onto the compare position for IMAGE_COMPARE_WAIT_TIME
            // seconds before anything else happens.
            _itemBeingDragged.transform.localPosition = _compareImagePos.localPosition;

            yield return new WaitForSeconds(IMAGE_COMPARE_WAIT_TIME);

            _remainTryCount--;

            // With Goal 3, the third wrong drop brings the count to 0 and publishes game over; the
            // image still slides back, but dragging is left disabled below.
            if (_remainTryCount <= 0)
            {
                Publish(new MinigameOverEvent{MinigameMessageKey = "MinigameMessage_48"});
            }

            Publish(new PlayEffectSoundCommand{SoundName = "Fire_02"});

            this._itemBeingDragged.transform.DOLocalMove(_startPos, IMAGE_TWEENMOVE_TIME);
            
            // Waiting for the tween's full duration before clearing the drag reference keeps a new
            // drag from starting while the image is still moving.
            yield return new WaitForSeconds(IMAGE_TWEENMOVE_TIME);

            _itemBeingDragged = null;
            SetQuickDragActive(_remainTryCount > 0);
        }

        private void SetQuickDragActive(bool active)
        {
            this._answerQuickDrag.enabled = active;
            this._wrong0QuickDrag.enabled = active;
            this._wrong1QuickDrag.enabled = active;
            this._wrong2QuickDrag.enabled = active;
        }

        public void OnDragStart(Gesture gesture)
        {
            _hitResults.Clear();

            // Takes the first UI element under the touch as the dragged item and records its
            // position for a later snap-back.
            _itemBeingDragged = gesture.GetCurrentFirstPickedUIElement(false);
            _startPos = _itemBeingDragged.transform.localPosition;
        }

        public void OnDrag(Gesture gesture)
        {
            // The touch point is converted through the UI camera, and the image keeps its own z so
            // only x and y follow the finger.
            Vector3 touchPosition = _uiCamera.ScreenToWorldPoint(gesture.position);

            this._itemBeingDragged.transform.position = new Vector3(touchPosition.x, touchPosition.y, this._itemBeingDragged.transform.position.z);
        }

        public void OnDragEnd(Gesture gesture)
        {
            Debug.Log("OnDragEnd");

            PointerEventData pe = new PointerEventData(EventSystem.current);
            pe.position = gesture.position;
            EventSystem.current.RaycastAll(pe, _hitResults);

            // A drop counts only when touch is not blocked and some raycast hit has a name
            // containing "Question"; otherwise the image snaps back to its start position.
            if (!_blockAnyTouch && _hitResults.Select(hit => hit.gameObject.name).Where(name => name.Contains("Question")).FirstOrDefault() != null)
            {
                // All dragging is disabled while the outcome plays, so no second drop can start a
                // competing sequence.
                SetQuickDragActive(false);

                // The outcome is decided by the picked element's name: one containing "Answer"
                // succeeds, and any other image counts as a wrong try.
                if (gesture.pickedUIElement.name.Contains("Answer"))
                {
                    Publish(new PlayEffectSoundCommand{SoundName = "Picking_04"});

                    StartCoroutine(PlaySuccessDirection(BURNING_SHADER_TIME));
                }
                else
                {
                    StartCoroutine(PlayFailDirection());
                }
            }
            else
            {
                this._itemBeingDragged.transform.localPosition = _startPos;
                this._itemBeingDragged = null;
            }
        }
    }
}
