/*
 * Runs the UI side of a find-the-items minigame driven by Behavior Designer trees. A
 * StartMinigameCommand for the SearchItem category loads the answer set for minigame 1 or 2, fills
 * the found-item slots and shows the guide popup. The start button then enables the manager tree,
 * which raises "ItemTouch" events back into ItemTouched. Each correct touch hides the scene object
 * and tweens its slot image, and once every answer is found the view announces it, publishes
 * FinishMinigameCommand and sends "SearchingEnd" to the controller tree. A time-up event sets
 * _blockAnyAction and stops the manager tree, and each later step checks that flag first.
 */
namespace Welravia
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.UI;
	using uFrame.MVVM.Bindings;
	using uFrame.MVVM;
	using UniRx;
	using uFrame.Kernel;
	using uFrame.Attributes;
	using uFrame.MVVM.Services;
	using Shapes;
	using TMPro;
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using PixelCrushers.DialogueSystem;
	using DG.Tweening;

	public class SearchItemMinigameUIView : SearchItemMinigameUIViewBase
	{
		/// <summary>
		/// Number of slot images; Awake expects children named ImageItem1 to ImageItem4 under
		/// PnlSearchedItem.
		/// </summary>
		private const int MAX_ITEM_COUNT = 4;
		private const int MAX_HINT_COUNT = 3;

		private GameObject _guidePopup;
		private TextMeshProUGUI _guideText;
		private TextMeshProUGUI _startButtonText;
		private Button _startButton;
		private GameObject _pnlSearchedItemContainer;
		private Image[] _itemImages;
		private float _timer;
		private int _minigameNumber;

		private BehaviorTree _managerBehaviorTree = null;
		private BehaviorTree _variableContollerTree;
		private VariableSynchronizer _variableSynchronizer = null;
		/// <summary>
		/// Key is the sprite suffix shown in a slot, value is whether that item has been found;
		/// entries are paired by position with _answerItemNames and _itemImages.
		/// </summary>
		private Dictionary<string, bool> _itemSpriteNames;
		/// <summary>
		/// Compared with the part after the first underscore of a touched object's name.
		/// </summary>
		private List<string> _answerItemNames;
		private int _answerHitCount;
		/// <summary>
		/// Hits needed to finish, set in SetAnswers to the answer count (4 for minigame 1, 3 for
		/// minigame 2).
		/// </summary>
		private int _maxAnswerCount;

		/// <summary>
		/// 미니게임이 초기화되어 끝났다는 굿퍼스트 이벤트 때문에 이벤트 구독 방식으로 처리하지 못하고
		/// Coroutine 도중에 끝날 수 있다는 것을 알기 때문에 추가한 임시 플래그 변수.
		/// 미니게임이 끝났을 때는 아무 동작도 실행시키지 않기 위해서 사용
		/// </summary>
		private bool _blockAnyAction = false;


		protected override void Awake()
		{
			base.Awake();

			_guidePopup = uiContainer.transform.Find("PnlGuidePopup").gameObject;
			_guideText = _guidePopup.transform.Find("TextGuide").GetComponent<TextMeshProUGUI>();
			_startButton = _guidePopup.transform.Find("ButtonStart").GetComponent<Button>();
			_startButtonText = _startButton.transform.Find("TextStart").GetComponent<TextMeshProUGUI>();
			_pnlSearchedItemContainer = uiContainer.transform.Find("PnlSearchedItem").gameObject;
			_itemImages = new Image[MAX_ITEM_COUNT];
			for (int i = 0; i < MAX_ITEM_COUNT; i++)
			{
				string childName = string.Format("ImageItem{0}", i + 1);
				this._itemImages[i] = _pnlSearchedItemContainer.transform.Find(childName).GetComponent<Image>();
			}

			// The manager object holds two trees told apart by Group: 0 runs the game and raises
			// item touches, 1 receives "ResetItem" and "SearchingEnd". If several trees share a
			// group, the last one found is kept.
			BehaviorTree[] behaviorTrees = uiContainer.transform.Find("SearchItemMinigameManager").GetComponents<BehaviorTree>();
			for (int i = 0; i < behaviorTrees.Length; i++)
			{
				if (behaviorTrees[i].Group == 0)
				{
					_managerBehaviorTree = behaviorTrees[i];
				}
				else if (behaviorTrees[i].Group == 1)
				{
					_variableContollerTree = behaviorTrees[i];
				}
			}
			// The synchronizer is taken from the group 0 tree's own GameObject, so that tree must
			// exist.
			_variableSynchronizer = (_managerBehaviorTree as BehaviorDesigner.Runtime.BehaviorTree).transform.GetComponent<VariableSynchronizer>();

			_blockAnyAction = false;
		}

		public override void Bind()
		{
			base.Bind();
			// MVVM/UI Bind Start
			this.BindButtonToHandler(_startButton, StartSearchItemMinigame);
			// MVVM/UI Bind End
		}

		protected override void SubscribeEvent()
		{
			base.SubscribeEvent();

			// MVVM Event Subscribe Start

			// Received Events
			this.OnEvent<StartMinigameCommand>()
			    .Where(cmd => cmd.MinigameCategory == MinigameCategory.SearchItem)
				.Subscribe(SetSearchItemMinigame)
				.DisposeWith(this);

			//Send Event
			this.OnEvent<MinigameTimeupEvent>()
				.Subscribe(_ => 
				{
					Debug.Log("Time up");
					// Set before the tree is stopped so a pending TweenSearchedItem coroutine or a
					// late ItemTouch does nothing.
					_blockAnyAction = true;

					Publish(new PlayEffectSoundCommand() { SoundName = "despair3_03" });
					_managerBehaviorTree.DisableBehavior();
				})
				.DisposeWith(this);

			// MVVM Event Subscribe End
			_managerBehaviorTree.RegisterEvent<object>("ItemTouch", ItemTouched);
		}

		protected override void Initialize()
		{
			base.Initialize();
			// MVVM Initialize Start

			_guideText.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_SearchItemGame_GuideText);

			// MVVM Initialize End
		}

		private void ItemTouched(object arg)
		{
			if (_blockAnyAction)
			{
				return;
			}

			Debug.Log("ItemTouched");
			var itemGameObject = (GameObject)arg;
			// Example: an object named "Obj_Sofa" splits into "Obj" and "Sofa", and index 1 is
			// checked against the answers.
			var touchedItemName = itemGameObject.name.Split('_');
			if (_answerItemNames.Contains(touchedItemName[1]))
			{
				// The answer's position picks the slot: in minigame 1, "Sofa" is index 2, so the
				// third dictionary entry ("CheckBook") is marked and ImageItem3 is tweened.
				var materialIndex = _answerItemNames.FindIndex(name => string.Equals(name, touchedItemName[1]));
				var selectedItemState = _itemSpriteNames.ElementAt(materialIndex);
				// An item already found is ignored, so touching it again cannot raise the hit
				// count twice.
				if (selectedItemState.Value)
				{
					return;
				}

				itemGameObject.SetActive(false);
				_itemSpriteNames[_itemSpriteNames.ElementAt(materialIndex).Key] = true;
				StartCoroutine(TweenSearchedItem(_itemImages[materialIndex]));
			}
			else
			{
				// A wrong touch only posts a message chosen by minigame number.
				if (_minigameNumber == 1)
				{
					Publish(new MinigameMessageCommand() { Message = "MinigameMessage_11" });
				}
				else if (_minigameNumber == 2)
				{
					Publish(new MinigameMessageCommand() { Message = "MinigameMessage_12" });
				}
				else
				{
					Debug.LogWarning("Wrong with MinigameNumber In SearchItem Minigame");
				}
			}
		}

		private IEnumerator TweenSearchedItem(Image target)
		{
			if (_blockAnyAction)
			{
				yield break;
			}

			Debug.Log("Tween Item");
			// Shakes the slot's scale for one second while fading its alpha from the 0.6 set by
			// InitializeItemImages up to 1; Join runs both together.
			var tween = DOTween.Sequence()
			            .Append(target.transform.DOShakeScale(1f, 0.7f, 7, 45f))
			            .Join(target.DOFade(1f, 1f));

			yield return tween.WaitForCompletion();
			// Time may run out during the one-second tween; in that case the hit is not counted.
			if (_blockAnyAction)
			{
				yield break;
			}
			_answerHitCount++;
			if (_answerHitCount == _maxAnswerCount)
			{
				DoozyUI.UIManager.HideUiElement("SearchItem_Top", "Minigame");
				// The message key is 53 plus the minigame number, so minigame 2 gives
				// "MinigameMessage_55".
				Publish(new MinigameMessageCommand() { Message = string.Format("MinigameMessage_{0}", 53 + _minigameNumber) });
				// Two-second pause before finishing; the flag is checked again because time-up can
				// arrive during it.
				yield return new WaitForSeconds(2f);
				if (_blockAnyAction)
				{
					yield break;
				}
				Publish(new FinishMinigameCommand());
				_variableContollerTree.SendEvent("SearchingEnd");
			}
		}

		private void SetSearchItemMinigame(StartMinigameCommand cmd)
		{
			_blockAnyAction = false;
			_timer = cmd.Timer;
			_minigameNumber = cmd.MinigameNumber;

			// Writes the command's time limit into the manager tree's shared "timer" variable
			// before the tree is enabled.
			var timer = (SharedFloat)_managerBehaviorTree.GetVariable("timer");
			timer.Value = _timer;

			var minigameManager = (SharedGameObject)GlobalVariables.Instance.GetVariable("SearchItemMinigameManager");
			minigameManager.Value = _managerBehaviorTree.gameObject;

			StartCoroutine(AutoSingletonManager<MMHelper>.Instance.SynchronizeVariable(_variableSynchronizer));

			// SetAnswers must come first because SetItemSprite reads the dictionary it builds. For
			// a minigame number other than 1 or 2, SetAnswers leaves the previous answer set in
			// place.
			SetAnswers();
			SetItemSprite();

			// Registered so the minigame fade can reset this game again later, and also called now
			// for the first start.
			MinigameUIView.CallbackBetweenFade = InitializeSearchItemMinigame;
			InitializeSearchItemMinigame();
		}

		private void SetAnswers()
		{
			switch (_minigameNumber)
			{
				case 1:
					_itemSpriteNames = new Dictionary<string, bool>();
					_itemSpriteNames.Add("Contract", false);
					_itemSpriteNames.Add("Envelopemany", false);
					_itemSpriteNames.Add("CheckBook", false);
					_itemSpriteNames.Add("Bill", false);
					_answerItemNames = new List<string>() { "Chair", "Fireplace", "Sofa", "BottomDrawer" };
					_answerHitCount = 0;
					_maxAnswerCount = 4;
					break;
				case 2:
					_itemSpriteNames = new Dictionary<string, bool>();
					_itemSpriteNames.Add("JekyllNote", false);
					_itemSpriteNames.Add("SaltBag", false);
					_itemSpriteNames.Add("Bottles", false);
					_answerItemNames = new List<string>() { "BookStand", "Table", "LeftLabTable" };
					_answerHitCount = 0;
					_maxAnswerCount = 3;
					break;
			}
		}

		private void InitializeSearchItemMinigame()
		{
			_blockAnyAction = false;
			InitializeItemImages();
			DoozyUI.UIManager.HideUiElement("SearchItem_Top", "Minigame");
			_variableContollerTree.SendEvent("ResetItem");
			// Uses ElementAt on each pass instead of a foreach, because writing values into a
			// dictionary while enumerating it can invalidate the enumerator.
			for (int i = 0; i < _itemSpriteNames.Count; i++)
			{
				_itemSpriteNames[_itemSpriteNames.ElementAt(i).Key] = false;
			}
			_answerHitCount = 0;

			_guidePopup.SetActive(true);
		}

		private void InitializeItemImages()
		{
			for (int i = 0; i < MAX_ITEM_COUNT; i++)
			{
				// A 0.05-second fade back to 0.6 alpha, which marks an item as not yet found;
				// TweenSearchedItem raises it to 1.
				_itemImages[i].DOFade(0.6f, 0.05f);
			}
		}

		private void StartSearchItemMinigame()
		{
			_guidePopup.SetActive(false);
			// Enabling the manager tree starts play, using the timer value written in
			// SetSearchItemMinigame.
			_managerBehaviorTree.EnableBehavior();
		}

		private void SetItemSprite()
		{
			for (int i = 0; i < MAX_ITEM_COUNT; i++)
			{
				// Slots beyond the answer count are hidden. Minigame 2 has three items, so
				// ImageItem4 is turned off.
				if (i > _itemSpriteNames.Count - 1)
				{
					_itemImages[i].gameObject.SetActive(false);
				}
				else
				{
					_itemImages[i].gameObject.SetActive(true);
					// The sprite key is built from the dictionary key, for example
					// "Sprite_UI_StoryIllust_Bill", and loaded with CacheLifeTime.None.
					_itemImages[i].sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(
					    string.Format("Sprite_UI_StoryIllust_{0}", _itemSpriteNames.ElementAt(i).Key), ResourceManager.CacheLifeTime.None);
				}
			}
		}

		private void UseHint(int usedHintNumber)
		{
			_managerBehaviorTree.SendEvent("UseHint");
		}
	}
}
