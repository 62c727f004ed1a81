/*
 * Runs a drag-and-drop potion minigame. A MakeDrug StartMinigameCommand blocks player control,
 * stores the timer and minigame number, and loads a five-step recipe from recipeAnswer into
 * _recipeAnswers, showing each step's sprite. The start button opens the board, and HideRecipe
 * shows the recipe, fades it out, fades in the shuffled ingredients and starts the timer.
 * OnDragEnd raycasts at the drop point, and a drop on the cylinder is checked against the first
 * unplaced recipe step. Correct drops reveal a step and raise the liquid, and the fifth publishes
 * success and finish and unblocks control; a wrong drop turns the liquid red and publishes
 * MinigameOverEvent. Recipe order comes from the order in which _recipeAnswers enumerates its
 * keys.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GameDataEditor;
using HedgehogTeam.EasyTouch;
using DG.Tweening;
using UniRx;              
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Views;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

namespace Welravia
{
    public class MakeDrugMinigameUIView : MakeDrugMinigameUIViewBase
    {
        // 미니게임 컨셉 : 주어진 재료를 들어서 레시피대로 원통 안으로 넣어 액체화하기
        // 미니게임 성공 조건 : 제시된 레시피에 해당하는 재료를(5가지 재료 존재) 맞는 순서대로 놓으면
        //                      원통 안이 재료색대로 채워지면서 성공 처리됨
        // 미니게임 실패 조건 : 제시된 레시피가 아닌 다른 재료를 놓으면 실패 처리됨
        public System.Collections.Generic.List<string> recipeAnswer;

        /// <summary>
        /// Sets how long HideRecipe's one-second loop keeps the recipe on screen; at the default
        /// 2.0 the counter passes 1 and 2, giving two seconds.
        /// </summary>
        public float hideRecipeTime = 2.0f;

        /// <summary>
        /// Message keys are this base plus an offset: start 49+(n+2), success 49+(n-1) and failure
        /// 49+2, so minigame 1 uses MinigameMessage_52, _49 and _51.
        /// </summary>
        private const int BASE_MINIGAME_MESSAGE_NUMBER = 49;
        private const float IMAGE_FADE_TIME = 1.5f;
        private const float FILL_LIQUID_TIME = 1.5f;
        /// <summary>
        /// The recipe length; GetRecipeAnswer, the recipe images and the last-answer check at
        /// ElementAt(4) all assume exactly five steps.
        /// </summary>
        private const int MAX_RECIPE_COUNT = 5;
        private const int MAX_INGREDIENT_COUNT = 8;

        // To prevent allocation
        private StringBuilder _sb;

        // UI
        private GameObject _guidePopup;
        private TextMeshProUGUI _startButtonText;
        private Button _startButton;
        private TextMeshProUGUI _guideText;

        private GameObject _recipeBoard;

        /// <summary>
        /// One image per recipe step, found as ImageRecipe0..4; correct drops reveal them in order
        /// through _answerHitCount.
        /// </summary>
        private Image[] _recipeAnswerImges;

        private Image[] _ingredientImages;
        private QuickDrag[] _ingredientQuickDrags;
        /// <summary>
        /// Holds the slot transforms whose local positions SetRandomPosition shuffles onto the
        /// ingredient images.
        /// </summary>
        private Transform[] _ingredientPositions;
        
        private Image _liquidImage;
        /// <summary>
        /// Its height is reset to 151 and then grows 80 for each correct answer after the first.
        /// </summary>
        private RectTransform _liquidRectTransform;

        private Camera _uiCamera;
        private List<RaycastResult> _hitResults;
        /// <summary>
        /// The dragged ingredient's local position when the drag began, put back at drag end so
        /// every drop snaps it home.
        /// </summary>
        private Vector3 _startPos;

        private Color purpleLiquidColor = new Color(255f / 255f, 161f / 255f, 242f / 255f, 255f / 255f);
        private Color greenLiquidColor = new Color(89f / 255f, 196f / 255f, 72f / 255f, 255f / 255f);
        private Color redLiquidColor = new Color(255f / 255f, 72f / 255f, 41f / 255f, 255f / 255f);

        /// <summary>
        /// Taken from the command; a countdown is published only when it is positive.
        /// </summary>
        private float _timer;

        private int _minigameNumber;

        // 답안지
        private Dictionary<string, string> _ingredientsSpriteNames;

        // 드래그한 재료와 맞는지 판정하는 답안지
        private Dictionary<string, bool> _recipeAnswers;
        /// <summary>
        /// Index of the next recipe image to reveal; reset to zero with each board reset.
        /// </summary>
        private int _answerHitCount;

        protected override void Awake()
        {
            base.Awake();

            _sb = new StringBuilder();

            _guidePopup = uiContainer.transform.Find("StartGuidePopup").gameObject;
            _startButton = _guidePopup.transform.Find("ButtonStart").GetComponent<Button>();
            _startButtonText = _startButton.transform.Find("TextStart").GetComponent<TextMeshProUGUI>();
            _guideText = _guidePopup.transform.Find("TextGuide").GetComponent<TextMeshProUGUI>();

            _recipeBoard = uiContainer.transform.Find("PnlRecipeBoard").gameObject;

            _recipeAnswerImges = new Image[MAX_RECIPE_COUNT];
            for (int i = 0; i < MAX_RECIPE_COUNT; ++i)
            {
                // Child paths must exist exactly as built here, e.g. PnlRecipe/ImageRecipe3.
                _sb.Clear().Append("PnlRecipe/ImageRecipe").Append(i);
                _recipeAnswerImges[i] = _recipeBoard.transform.Find(_sb.ToString()).GetComponent<Image>();
            }

            _ingredientImages = new Image[MAX_INGREDIENT_COUNT];
            _ingredientPositions = new Transform[MAX_INGREDIENT_COUNT];
            _ingredientQuickDrags = new QuickDrag[MAX_INGREDIENT_COUNT];
            for (int i = 0; i < MAX_INGREDIENT_COUNT; ++i)
            {
                _sb.Clear().Append("PnlCylinderBoard/ImageIngredient").Append(i);
                _ingredientImages[i] = _recipeBoard.transform.Find(_sb.ToString()).GetComponent<Image>();
                _ingredientQuickDrags[i] = _ingredientImages[i].transform.GetComponent<QuickDrag>();
                // Slot names start at Pos1 while images start at ImageIngredient0, so array index
                // i holds slot i+1.
                _sb.Clear().Append("PnlCylinderBoard/Pos").Append(i + 1);
                _ingredientPositions[i] = _recipeBoard.transform.Find(_sb.ToString());
            }

            _liquidImage = _recipeBoard.transform.Find("PnlCylinderBoard/ImageCylinder/ImageLiquid").GetComponent<Image>();
            _liquidRectTransform = _liquidImage.transform.GetComponent<RectTransform>();

            _hitResults = new List<RaycastResult>();

            // OnDrag uses this camera to turn the touch's screen position into a world position.
            _uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            
            _ingredientsSpriteNames = new Dictionary<string, string>();
            _ingredientsSpriteNames.Add("ImageIngredient0", "Sprite_UI_StoryIllust_SaltBag");
            _ingredientsSpriteNames.Add("ImageIngredient1", "Sprite_MakeDrug_1");
            _ingredientsSpriteNames.Add("ImageIngredient2", "Sprite_MakeDrug_2");
            _ingredientsSpriteNames.Add("ImageIngredient3", "Sprite_MakeDrug_3");
            _ingredientsSpriteNames.Add("ImageIngredient4", "Sprite_MakeDrug_4");
            _ingredientsSpriteNames.Add("ImageIngredient5", "Sprite_MakeDrug_5");
            _ingredientsSpriteNames.Add("ImageIngredient6", "Sprite_MakeDrug_6");
            _ingredientsSpriteNames.Add("ImageIngredient7", "Sprite_UI_StoryIllust_Bottles");

            _recipeAnswers = new Dictionary<string, bool>();
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_startButton, StartMakeDrugMinigame);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // Only commands for the MakeDrug category set this minigame up.
            this.OnEvent<StartMinigameCommand>()
                .Where(cmd => cmd.MinigameCategory == MinigameCategory.MakeDrug)
                .Subscribe(cmd => SetMakeDrugMinigame(cmd))
                .DisposeWith(this);
        }

        protected override void Initialize()
        {
            base.Initialize();

            Localize();
        }

        private void Localize()
        {
            _guideText.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_MakeDrugGame_GuideText);
            // The button label is a fixed string, while the guide text comes from localized data.
            _startButtonText.text = "시작";
        }

        private void SetMakeDrugMinigame(StartMinigameCommand cmd)
        {
            // 미니게임 시작시 조종조작 막기
            MMTools.Player.BasePlayer.ForceBlockControl = true;

            _timer = cmd.Timer;
            _minigameNumber = cmd.MinigameNumber;

            // Hands the reset routine to MinigameUIView so the board can be reset again later.
            MinigameUIView.CallbackBetweenFade = InitializeMakeDrugMinigame;

            // This reset runs on the previous recipe's dictionary, which is empty on the first
            // run; the new dictionary from GetRecipeAnswer already starts with every step false.
            InitializeMakeDrugMinigame();

            _recipeAnswers = GetRecipeAnswer();
            SetRecipeAnswerSprite();
        }

        // 미니게임 UI의 초기상태로 설정하는 함수
        private void InitializeMakeDrugMinigame()
        {
            // EasyTouch의 조종을 잠깐 막아두고 이미지들 배치
            // 미니게임 시작버튼 누르면 시작 예정
            // 레시피 답안지 딕셔너리 초기화
            for (int i = 0; i < _recipeAnswers.Count; ++i)
            {
                // Marks every step unplaced by overwriting values; the keys, and so the recipe
                // order, stay unchanged.
                _recipeAnswers[_recipeAnswers.ElementAt(i).Key] = false;
            }

            _answerHitCount = 0;

            // UI compatibility is switched on here and switched off only once the ingredients have
            // faded in, in HideRecipe.
            EasyTouch.SetUICompatibily(true);
             
            SetRandomPosition();
            InitializeImages();
            // Drag components are enabled even though the ingredient images are fully transparent
            // until HideRecipe fades them in.
            SetQuickDragActive(true);

            _guidePopup.SetActive(true);
            // The board stays hidden behind the guide popup until the start button calls
            // StartMakeDrugMinigame.
            _recipeBoard.SetActive(false);
        }

        // 실제 미니게임 시작
        private void StartMakeDrugMinigame()
        {
            _guidePopup.SetActive(false);
            _recipeBoard.SetActive(true);

            StartCoroutine(HideRecipe());
        }

        // 레시피 답안지 숨기기
        private IEnumerator HideRecipe()
        {
            // The start message offset is minigame number plus 2, e.g. minigame 2 gives
            // MinigameMessage_53.
            this.Publish(new MinigameMessageCommand { Message = string.Format("MinigameMessage_{0}", BASE_MINIGAME_MESSAGE_NUMBER + (_minigameNumber + 2))});

            // This first pause is a fixed two seconds and does not depend on hideRecipeTime.
            yield return new WaitForSeconds(2.0f);

            for (int i = 0; i < MAX_RECIPE_COUNT; ++i)
            {
                StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_recipeAnswerImges[i], IMAGE_FADE_TIME));
            }

            yield return new WaitForSeconds(IMAGE_FADE_TIME);

            // The counter starts at 1 and counts whole seconds: hideRecipeTime 2.5 still waits two
            // seconds, and any value below 1 skips the wait.
            float oneSec = 1.0f;
            this.Publish(new PlayEffectSoundCommand { SoundName = "Minigame_ReadySound_04"});

            while (oneSec <= hideRecipeTime)
            {
                oneSec++;
                yield return new WaitForSeconds(1.0f);
            }

            // The recipe fades out while the ingredients fade in over the same period, so the
            // player must remember the order.
            for (int i = 0; i < MAX_RECIPE_COUNT; ++i)
            {
                StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeOut(_recipeAnswerImges[i], IMAGE_FADE_TIME));
            }

            for (int i = 0; i < MAX_INGREDIENT_COUNT; ++i)
            {
                StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_ingredientImages[i], IMAGE_FADE_TIME));
            }

            yield return new WaitForSeconds(IMAGE_FADE_TIME);

            // 기존 EasyTouch 조종 설정 원래대로 되돌림
            EasyTouch.SetUICompatibily(false);

            // 미니게임에 배치된 재료들을 보고 조합할 시간제공
            if (_timer > 0.0f)
            {
                // A zero or negative timer publishes no countdown.
                this.Publish(new SetMinigameTimerCommand { Time = _timer });
            }
        }

        // 미니게임 시작준비때 재료, 원통 등을 전부 보이지 않게 설정
        private void InitializeImages()
        {
            for (int i = 0; i < MAX_RECIPE_COUNT; ++i)
            {
                SetImageAlpha(_recipeAnswerImges[i], true);
            }

            for (int i = 0; i < MAX_INGREDIENT_COUNT; ++i)
            {
                SetImageAlpha(_ingredientImages[i], true);
            }

            SetImageAlpha(_liquidImage, true);
            // Keeps the zero alpha set just above while clearing any green, purple or red tint
            // left from a previous round.
            _liquidImage.color = new Color(1.0f, 1.0f, 1.0f, _liquidImage.color.a);

            Vector2 size = _liquidRectTransform.GetSize();

            size.y = 151.0f;
            _liquidRectTransform.SetSize(size);
        }

        /// <summary>
        /// Changes only alpha: true gives 0, false gives 1.
        /// </summary>
        private void SetImageAlpha(Image img, bool shouldAlphaZero)
        {
            Color color = img.color;
            color.a = shouldAlphaZero ? 0.0f : 1.0f;
            img.color = color;
        }

        // targetImg의 색을 서서히 targetColor로 바꿔준다(targetImg.color가 아님에 주의)
        private IEnumerator ChangeColorSmoothly(Image targetImg, Color targetColor, float duration)
        {
            // The start color is captured once, so each frame lerps from the original color and
            // not from the previous frame's color.
            Color curColor = targetImg.color;
            float elapsedTime = 0.0f;

            while (elapsedTime < duration)
            {
                elapsedTime += Time.deltaTime;
                // Clamp01 keeps the lerp factor at 1 when elapsed time overshoots, so the last
                // frame lands exactly on targetColor; a duration of zero or less skips the loop
                // and leaves the color unchanged.
                targetImg.color = Color.Lerp(curColor, targetColor, Mathf.Clamp01(elapsedTime / duration));
                yield return null;
            }
        }

        // 레시피 답안지의 이미지를 지정해주는 함수
        private void SetRecipeAnswerSprite()
        {
            for (int i = 0; i < MAX_RECIPE_COUNT; ++i)
            {
                try
                {
                    string answerSpriteName = string.Empty;
                    // The i-th key in dictionary order selects image i; a name with no entry
                    // leaves answerSpriteName null, because TryGetValue resets its out value.
                    _ingredientsSpriteNames.TryGetValue(_recipeAnswers.ElementAt(i).Key, out answerSpriteName);
                    _recipeAnswerImges[i].sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(answerSpriteName, ResourceManager.CacheLifeTime.Scene);
                }
                catch (System.ArgumentNullException)
                {
                    // Only ArgumentNullException is caught and logged, so the loop moves on to the
                    // next image; other exceptions propagate.
                    Debug.LogError("Key is wrong. Check recipe answers");
                }
            }
        }

        // 재료들을 랜덤으로 위치하게 하는 함수
        private void SetRandomPosition()
        {
            System.Random rand = new System.Random();

            // Sorting indices 0..7 by random keys gives a permutation; if list is [3,0,...], image
            // 0 moves to the slot stored at index 3 (Pos4).
            List<int> list = Enumerable.Range(0, MAX_INGREDIENT_COUNT)
                .OrderBy(i => rand.Next())
                .Take(MAX_INGREDIENT_COUNT)
                .ToList();

            for (int i = 0; i < MAX_INGREDIENT_COUNT; ++i)
            {
                _ingredientImages[i].transform.localPosition = _ingredientPositions[list[i]].localPosition;
            }
        }

        // 레시피를 recipeAnswer 목록에서 읽어오는 함수
        private Dictionary<string, bool> GetRecipeAnswer()
        {
            Dictionary<string, bool> recipeDict = new Dictionary<string, bool>();
            // Splits on commas only, so any spaces remain part of the names and then match no
            // object name.
            string[] answerSpriteNames = recipeAnswer[_minigameNumber - 1].Split(',');

            for (int i = 0; i < MAX_RECIPE_COUNT; ++i)
            {
                // Fewer than five names makes the index go out of range, and a repeated name makes
                // Add throw.
                recipeDict.Add(answerSpriteNames[i], false);
            }

            return recipeDict;
        }

        // 사용자가 재료를 끌어다 놨을 때 정답인지 판단
        private void CheckRecipeAnswerAndPlayDirection(string pickedObjectName)
        {
            string correctStr;

            // 답이 아직 안 나온 것중에서 첫번째 답안지를 가져옴
            KeyValuePair<string, bool> firstNotCheckedKeyValuePair = _recipeAnswers.Where(answer => answer.Value == false)
                                                                   .FirstOrDefault(); 
            correctStr = firstNotCheckedKeyValuePair.Key;

            // 정답이면 정답 표시
            if (string.Equals(pickedObjectName, correctStr))
            {
                _recipeAnswers[correctStr] = true;
                // The flags compare against the first and fifth keys; e.g. a correct third step
                // passes false, false, and the liquid simply rises.
                StartCoroutine(PlayCorrectAnswerDirection(string.Equals(pickedObjectName, _recipeAnswers.ElementAt(0).Key), string.Equals(pickedObjectName, _recipeAnswers.ElementAt(4).Key)));
            }
            // 틀리면 실패 연출 출력
            else
            {
                StartCoroutine(PlayWrongAnswerDirection());
            }
        }

        // 정답 맞았을 때 연출
        private IEnumerator PlayCorrectAnswerDirection(bool isFirstAnswer = false, bool isLastAnswer = false)
        {
            // Reveals the recipe image for this step before the counter moves on, so the first
            // correct drop reveals image 0.
            StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_recipeAnswerImges[_answerHitCount], IMAGE_FADE_TIME));
            ++_answerHitCount;

            if (isFirstAnswer)
            {
                // The first correct answer only fades the liquid in at its reset height of 151 and
                // re-enables dragging when the fade ends.
                yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_liquidImage, IMAGE_FADE_TIME));
                SetQuickDragActive(true);
                yield break;
            }

            Vector2 curSize = _liquidRectTransform.GetSize();
            // Each later correct answer adds 80 over FILL_LIQUID_TIME with integer snapping,
            // giving heights 231, 311, 391 and 471 for steps two to five.
            _liquidRectTransform.DOSizeDelta(new Vector2(curSize.x, curSize.y + 80.0f), FILL_LIQUID_TIME, true);

            if (isLastAnswer)
            {
                // The success key uses offset n-1, so minigame 1 gives MinigameMessage_49 and
                // minigame 2 gives MinigameMessage_50.
                this.Publish(new MinigameMessageCommand { Message = string.Format("MinigameMessage_{0}", BASE_MINIGAME_MESSAGE_NUMBER + (_minigameNumber - 1)) });

                Color targetColor;
                switch (_minigameNumber)
                {
                    case 1:
                        targetColor = greenLiquidColor;
                        break;
                    case 2:
                        targetColor = purpleLiquidColor;
                        break;
                    default:
                        targetColor = Color.white;
                        break;
                }

                // Runs alongside the rest of this coroutine; only minigames 1 and 2 get a colored
                // result, and others fade to white.
                StartCoroutine(ChangeColorSmoothly(_liquidImage, targetColor, IMAGE_FADE_TIME));

                this.Publish(new MinigameSuccessEvent());

                if (_minigameNumber == 1)
                {
                    this.Publish(new PlayEffectSoundCommand { SoundName = "Medicine_Success_04" });
                }
                else if (_minigameNumber == 2)
                {
                    this.Publish(new PlayEffectSoundCommand { SoundName = "Medicine_Fail_01" });
                }

                yield return new WaitForSeconds(1.0f);

                this.Publish(new FinishMinigameCommand());

                // Restores the EasyTouch UI compatibility and player control that were taken when
                // the minigame began.
                EasyTouch.SetUICompatibily(true);

                // 미니게임 종료시 조종조작 풀기
                MMTools.Player.BasePlayer.ForceBlockControl = false;
            }
            // Waits out the fill animation before re-enabling drags, so a new drop cannot start
            // while the liquid is still rising.
            yield return new WaitForSeconds(IMAGE_FADE_TIME);

            if (isLastAnswer)
            {
                _recipeBoard.SetActive(false);
            }

            SetQuickDragActive(true);
        }

        // 정답 틀렸을 때 연출
        private IEnumerator PlayWrongAnswerDirection()
        {
            // The liquid turns red before the fail sound plays; this waits for the full fade.
            yield return StartCoroutine(ChangeColorSmoothly(_liquidImage, redLiquidColor, IMAGE_FADE_TIME));

            this.Publish(new PlayEffectSoundCommand { SoundName = "Medicine_Fail_02" });
            
            yield return new WaitForSeconds(0.2f);

            // The failure key is always base plus 2 (MinigameMessage_51), whatever the minigame
            // number; drags stay disabled because nothing here turns them back on.
            this.Publish(new MinigameOverEvent { MinigameMessageKey = string.Format("MinigameMessage_{0}", BASE_MINIGAME_MESSAGE_NUMBER + 2) });
        }

        // 드래그 동작을 on, off하는 함수
        private void SetQuickDragActive(bool active)
        {
            for (int i = 0; i < MAX_INGREDIENT_COUNT; ++i)
            {
                // Drags are turned off from a drop on the cylinder until the answer feedback
                // finishes, so drops during the feedback are not checked.
                _ingredientQuickDrags[i].enabled = active;
            }
        }

        public void OnDragStart(Gesture gesture)
        {
            _hitResults.Clear();
            _startPos = gesture.pickedUIElement.transform.localPosition;
        }

        public void OnDrag(Gesture gesture)
        {
            Vector3 worldPoint = _uiCamera.ScreenToWorldPoint(gesture.position);
            // The element keeps its own z, so only x and y follow the pointer on its plane.
            gesture.pickedUIElement.transform.position = new Vector3(worldPoint.x, worldPoint.y, gesture.pickedUIElement.transform.position.z);
        }

        public void OnDragEnd(Gesture gesture)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);

            eventData.position = gesture.position;
            EventSystem.current.RaycastAll(eventData, _hitResults);

            // 원통 이미지의 위에 놓았는지 조사
            if (_hitResults.Select(hit => hit.gameObject.name).Where(name => name.Contains("ImageCylinder")).FirstOrDefault() != null)
            {
                SetQuickDragActive(false);
                CheckRecipeAnswerAndPlayDirection(gesture.pickedUIElement.name);
            }

            // The ingredient returns to where the drag began whether or not the drop hit the
            // cylinder.
            gesture.pickedUIElement.transform.localPosition = _startPos;
        }
    }
}
