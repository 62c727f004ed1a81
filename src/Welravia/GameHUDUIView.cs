/*
 * Drives the in-game HUD. Awake caches buttons, labels and notice badges from a fixed child layout
 * under uiContainer, and Bind wires each button to a handler that mostly publishes an open-UI
 * command. Notice events only set pending flags, which become visible badges when the game status
 * returns to Normal and CheckAndShowNoticeForAnimEvent runs. A realtime coroutine shows a
 * countdown on the promotion button while the package is unpurchased and the status is Normal. The
 * teatime and map buttons are enabled or disabled from Dialogue System quest state and Lua
 * variables.
 */
namespace Welravia
{
	using System.Collections;
	using System.Text;
	using DoozyUI;
	using DG.Tweening;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	using PixelCrushers.DialogueSystem;
	using UniRx;
	using uFrame.Kernel;
	using uFrame.MVVM.Bindings;
	
	/// <summary>
	/// Game HUDUI view.
	/// </summary>
	public class GameHUDUIView : GameHUDUIViewBase
	{
		// Injected via container as view models are resolved.
		[uFrame.IOC.Inject("GameManager")]
		public GameManagerViewModel gameManager;
		
		private Transform _groupGameHUD;
		
		private Button _promotionUIButton;
		private Button _pauseUIButton;
		private Button _teatimeUIButton;
		private Button _journalUIButton;
		private Button _mapUIButton;
		private Button _storyReviewUIButton;
		private Button _achievementUIButton;
		private Button _illustUIButton;
		
		private GameObject _mapNewNotice;
		private GameObject _journalUINewNotice;
		private GameObject _achievementUINewNotice;
		/// <summary>
		/// Pending-notice flags are set by the show-notice events. They are consumed by
		/// CheckAndShowNoticeForAnimEvent, or cleared when the matching button is clicked or
		/// ClearUIUpdateNotification runs.
		/// </summary>
		private bool _shouldShowMapNewNotice = false;
		private bool _shouldShowJournalUINotice = false;
		private bool _shouldShowAchievementNotice = false;
		
		private TextMeshProUGUI _pauseButtonText;
		private TextMeshProUGUI _promotionButtonNameText;
		private TextMeshProUGUI _promotionTimeRemainingText;
		
		/// <summary>
		/// Handle of the countdown coroutine, kept so StopPromotionTimer can stop it.
		/// </summary>
		private Coroutine _updatePromotionTimerCoroutine;
		
		protected override void Awake()
		{
			base.Awake();
			
			// Every Find below depends on this exact hierarchy. If a child is renamed, Find
			// returns null and the chained GetComponent throws a NullReferenceException, which
			// stops the rest of Awake.
			_groupGameHUD = uiContainer.transform.Find("GroupGameHUD");
			
			_mapUIButton               = _groupGameHUD.Find("GroupLeftSideUI/ButtonMap").GetComponent<Button>();
			_journalUIButton           = _groupGameHUD.Find("GroupLeftSideUI/ButtonJournal").GetComponent<Button>();
			_storyReviewUIButton       = _groupGameHUD.Find("GroupLeftSideUI/ButtonStoryReview").GetComponent<Button>();
			_teatimeUIButton           = _groupGameHUD.Find("GroupLeftSideUI/ButtonTeatime").GetComponent<Button>();
			
			_promotionUIButton         = _groupGameHUD.Find("GroupRightSideUI/ButtonPromotion").GetComponent<Button>();
			_pauseUIButton             = _groupGameHUD.Find("GroupRightSideUI/ButtonPause").GetComponent<Button>();
			_achievementUIButton       = _groupGameHUD.Find("GroupRightSideUI/ButtonAchievement").GetComponent<Button>();
			_illustUIButton            = _groupGameHUD.Find("GroupRightSideUI/ButtonIllust").GetComponent<Button>();
			
			_pauseButtonText           = _pauseUIButton.transform.Find("TextName").GetComponent<TextMeshProUGUI>();
			_promotionButtonNameText   = _promotionUIButton.transform.Find("TextName").GetComponent<TextMeshProUGUI>();
			_promotionTimeRemainingText= _promotionUIButton.transform.Find("TextTimeRemaining").GetComponent<TextMeshProUGUI>();
			
			_mapNewNotice              = _mapUIButton.gameObject.transform.Find("ImageNotice").gameObject;
			_journalUINewNotice        = _journalUIButton.transform.Find("ImageNotice").gameObject;
			_achievementUINewNotice    = _achievementUIButton.transform.Find("ImageNotice").gameObject;
		}
		
		/// <summary>
		/// Binds data contexts and commands.
		/// </summary>
		public override void Bind()
		{
			base.Bind ();
			this.BindButtonToHandler(_mapUIButton, OnMapUIButtonClicked);
			this.BindButtonToHandler(_journalUIButton, OnJournalUIButtonClicked);
			this.BindButtonToHandler(_storyReviewUIButton, OnStoryReviewUIButtonClicked);
			this.BindButtonToHandler(_teatimeUIButton, OnTeatimeUIButtonClicked);
			
			this.BindButtonToHandler(_pauseUIButton, OnPauseUIButtonClicked);
			this.BindButtonToHandler(_promotionUIButton, OnPromotionUIButtonClicked);
			this.BindButtonToHandler(_achievementUIButton, OnAchievementUIButtonClicked);
			this.BindButtonToHandler(_illustUIButton, OnIllustUIButtonClicked);
		}
		
		protected override void SubscribeEvent()
		{
			base.SubscribeEvent();
			
			// Showing the hint board locks the teatime button. SetupTeatime re-evaluates it on
			// quest end, on IAP quest events and after game data loads.
			this.OnEvent<ShowHintUICommand>().Subscribe(_ =>
			{
				_teatimeUIButton.interactable = false;
			}).DisposeWith(this);
			
			this.OnEvent<LanguageChangedEvent>().Subscribe(_ =>
			{
				LocalizeUI();
			}).DisposeWith(this);
			
			// Notice events only set flags here; the badge itself appears the next time the status
			// turns Normal.
			this.OnEvent<ShowJournalUINewNoticeCommand>().Subscribe(_ =>
			{
				_shouldShowJournalUINotice = true;
			}).DisposeWith(this);
			
			this.OnEvent<ShowAchievementUINewNoticeCommand>().Subscribe(_ =>
			{
				_shouldShowAchievementNotice = true;
			}).DisposeWith(this);
			
			this.OnEvent<IAPQuestEventEvent>().Subscribe(OnIAPQuestEvent).DisposeWith(this);
			
			this.OnEvent<ShowMapNewNoticeCommand>().Subscribe(_ =>
			{
				_shouldShowMapNewNotice = true;
			}).DisposeWith(this);
			
			// Buying the non-consumable package with this product ID ends the offer at once: the
			// countdown stops and the promotion button is disabled.
			this.OnEvent<EncryptedStorage.IAPPurchasedNonConsumableProductEvent>()
			.Where(a => string.Equals(a.productID, "dorvivex.jekyllandhyde.package1"))
			.Subscribe(_ => 
				{
					StopPromotionTimer();
				}
			).DisposeWith(this);
		}

		protected override void Initialize()
		{
			base.Initialize();

			// The first promotion setup happens here, and each game-status change handler below
			// calls it again.
			SetupPromotionItmer();
		}

		private void LocalizeUI()
		{
		}
		
		public Button GetPauseButton()
		{
			return _pauseUIButton;
		}
		
		/// <summary>
		/// Clearing the flag as well as hiding the badge keeps a pending notice from reappearing on
		/// the next Normal status.
		/// </summary>
		private void OnMapUIButtonClicked()
		{
			_shouldShowMapNewNotice = false;
			
			_mapNewNotice.gameObject.SetActive(false);
			
			this.Publish(new ShowMapUICommand());
		}
		
		private void OnJournalUIButtonClicked()
		{
			Debug.Log("[OnJournalUIBtnClicked]");
			
			_journalUINewNotice.SetActive(false);
			
			_shouldShowJournalUINotice = false;
			
			this.Publish(new OpenJournalUICommand());
		}
		
		private void OnStoryReviewUIButtonClicked()
		{
			Debug.Log("[OnStoryReviewUIButtonClicked]");
			
			this.Publish(new OpenStoryReviewUICommand());
		}
		
		private void OnTeatimeUIButtonClicked()
		{
			Debug.Log("[OnTeatimeUIButtonClicked]");

			this.Publish(new OpenTeatimeUICommand());
		}
		
		private void OnPauseUIButtonClicked()
		{
			Debug.Log("[OnPauseClicked]");
			
			this.Publish(new OpenPauseUICommand());
		}
		
		private void OnPromotionUIButtonClicked()
		{
			Debug.Log("OnPromotionUIButtonClicked");
			
			this.Publish(new OpenPromotionUICommand());
		}
		
		private void OnAchievementUIButtonClicked()
		{
			Debug.Log("[OnAchievementUIButtonClicked]");
			
			_achievementUINewNotice.SetActive(false);
			
			_shouldShowAchievementNotice = false;
			
			this.Publish(new OpenAchievementUICommand());
		}
		
		private void OnIllustUIButtonClicked()
		{
			Debug.Log("[OnIllustButtonClicked]");
			
			this.Publish(new OpenIllustGalleryUICommand());
		}
		
		private void SetupTeatime()
		{
			// Teatime unlocks only after entry 1 of Quest_1 has succeeded. Even then it stays
			// locked while the IsUsingTeatime Lua variable is true.
			if (QuestLog.GetQuestEntryState("Quest_1", 1) == QuestState.Success)
			{
				bool IsUsingTeatime = DialogueLua.GetVariable("IsUsingTeatime").AsBool;
				
				_teatimeUIButton.interactable = !IsUsingTeatime;
			}
			else
			{
				_teatimeUIButton.interactable = false;
			}
		}
		
		/// <summary>
		/// Clears both the pending flags and the visible badges for all three notices; the
		/// reset-game-data handler calls it.
		/// </summary>
		public void ClearUIUpdateNotification()
		{
			_shouldShowJournalUINotice   = false;
			_shouldShowAchievementNotice = false;
			_shouldShowMapNewNotice      = false;
			
			_journalUINewNotice.SetActive(false);
			_achievementUINewNotice.SetActive(false);
			_mapNewNotice.SetActive(false);
		}
		
		private void SetupPromotionItmer()
		{
			// The countdown runs only when the package is unpurchased and the status is Normal.
			// Popup, event and main-menu statuses take the else branch, which stops it and shows
			// the plain button name.
			if (!AutoSingletonManager<EncryptedStorage>.Instance.IsPurchased(GameDataEditor.GDEItemKeys.Game_NonConsumableIAPProduct_NC_IAP_Package_1) && gameManager.GameStatus == GameStatus.Normal)
			{
				_updatePromotionTimerCoroutine = StartCoroutine(UpdatePromotionTimer());
			}
			else
			{
				StopPromotionTimer();
			}
		}
		
		private IEnumerator UpdatePromotionTimer()
		{
			// Remaining time is read again from EncryptedStorage on each tick instead of being
			// decremented locally.
			var timespan = AutoSingletonManager<EncryptedStorage>.Instance.GetPromotionTimeRemainingTimespan();
			var sb = new StringBuilder();
			
			_promotionButtonNameText.gameObject.SetActive(false);
			_promotionTimeRemainingText.gameObject.SetActive(true);
			_promotionUIButton.interactable = true;
			
			// Loops while any positive time remains. A zero or negative span skips the loop and
			// goes straight to the expired state below.
			while (timespan.TotalSeconds > double.Epsilon)
			{
				Debug.Log("TimeSpan gogo");
				
				sb.Clear();
				// Total hours absorb whole days. For example, 1 day 2 h 5 min 9 s gives TotalHours
				// 26 and the text 26:05:09.
				sb.AppendFormat("{0}:{1:D2}:{2:D2}", (int)timespan.TotalHours, timespan.Minutes, timespan.Seconds);
				
				_promotionTimeRemainingText.text = sb.ToString();
				
				// A realtime wait keeps the countdown ticking even when Time.timeScale is 0.
				yield return new WaitForSecondsRealtime(1);
				
				timespan = AutoSingletonManager<EncryptedStorage>.Instance.GetPromotionTimeRemainingTimespan();
			}
			
			// On expiry the button returns to its name label and becomes non-interactable, the
			// same end state that StopPromotionTimer sets.
			_promotionTimeRemainingText.gameObject.SetActive(false);
			_promotionButtonNameText.gameObject.SetActive(true);
			_promotionUIButton.interactable = false;
		}
		
		private void StopPromotionTimer()
		{
			if (_updatePromotionTimerCoroutine != null)
			{
				StopCoroutine(_updatePromotionTimerCoroutine);
			}
			
			_promotionTimeRemainingText.gameObject.SetActive(false);
			_promotionButtonNameText.gameObject.SetActive(true);
			_promotionUIButton.interactable = false;
		}
		
		/// <summary>
		/// Turns pending flags into visible badges, each with a punch-scale pop of 0.6 on x and y,
		/// 0.5 s, 6 vibrations and elasticity 1. A badge already active in the hierarchy is not
		/// punched again. The journal and map flags are cleared after the check, while the
		/// achievement flag stays set until its button is clicked or notifications are cleared.
		/// </summary>
		private void CheckAndShowNoticeForAnimEvent()
		{
			Debug.Log("[CheckAndShowNoticeForAnimEvent]");
			
			if (_shouldShowJournalUINotice)
			{
				if (!_journalUINewNotice.activeInHierarchy)
				{
					_journalUINewNotice.gameObject.SetActive(true);
					
					_journalUINewNotice.transform.DOPunchScale(new Vector3(0.6f, 0.6f, 0.0f), 0.5f, 6, 1f);
				}
				
				_shouldShowJournalUINotice = false;
			}
			
			if (_shouldShowAchievementNotice && !_achievementUINewNotice.activeInHierarchy)
			{
				_achievementUINewNotice.SetActive(true);
				
				_achievementUINewNotice.transform.DOPunchScale(new Vector3(0.6f, 0.6f, 0.0f), 0.5f, 6, 1f);
			}
			
			if (_shouldShowMapNewNotice)
			{
				if (!_mapNewNotice.activeInHierarchy)
				{
					_mapNewNotice.SetActive(true);

					_mapNewNotice.transform.DOPunchScale(new Vector3(0.6f, 0.6f, 0.0f), 0.5f, 6, 1f);
				}
				
				_shouldShowMapNewNotice = false;
			}
		}

		/// <summary>
		/// Forces BaseUI active, then fires the ShowDirectly trigger. ResetAniamtorTrigger runs
		/// first so that a trigger queued earlier does not fire alongside it.
		/// </summary>
		public override void ExecuteShowDirectly(){
			base.ExecuteShowDirectly();

			if (!BaseUI.IsActive) {
				BaseUI.IsActive = true;
			}

			if (_animator != null) {
				ResetAniamtorTrigger();

				_animator.SetTrigger("ShowDirectly");
			}
		}

		/// <summary>
		/// Adds the ShowDirectly trigger, which only this view sets, to the base reset.
		/// </summary>
		protected override void ResetAniamtorTrigger(){
			base.ResetAniamtorTrigger();
			_animator.ResetTrigger("ShowDirectly");
		}

		#region Event

		protected override void OnResetGameData(ResetGameDataCommand command)
		{
			base.OnResetGameData(command);
			
			ClearUIUpdateNotification();
		}
		
		protected override void OnLevelStartReady(LevelStartReadyEvent data)
		{
			base.OnLevelStartReady(data);
			
			// The map button is usable only when the current level's location has IsGate true and
			// no IAP quest event is running. Other event states leave the button unchanged.
			if (data.State == LevelStartReadyEventState.Start)
			{
				var levelName    = DialogueLua.GetVariable("CurLevelName").AsString;
				var isGate       = DialogueLua.GetLocationField(levelName, "IsGate").AsBool;
				_mapUIButton.interactable = isGate && !JHTools.IsOnIAPQuestEvent();
			}
		}
		
		protected override void OnLevelEndReady(LevelEndReadyEvent data)
		{
			base.OnLevelEndReady(data);
			
			// Hides the HUD when the level end starts; other states are ignored.
			if (data.State == LevelEndReadyEventState.Start)
			{
				ExecuteHidden();
			}			
		}

		protected override void OnGameStatusGameToMainMenuChanged(GameStatusChangedEvent data)
		{
			base.OnGameStatusGameToMainMenuChanged(data);
			
			ExecuteClose();
			SetupPromotionItmer();
		}
		
		protected override void OnGameStatusPopupChanged(GameStatusChangedEvent data)
		{
			base.OnGameStatusPopupChanged(data);
			
			ExecuteHidden();
			SetupPromotionItmer();
		}
		
		/// <summary>
		/// Returning to Normal shows the HUD, then pops any pending notice badges, then restarts
		/// the promotion countdown.
		/// </summary>
		protected override void OnGameStatusNormalChanged(GameStatusChangedEvent data)
		{
			base.OnGameStatusNormalChanged(data);
			
			Debug.Log("Normal");
			
			ExecuteShowDirectly();
			
			CheckAndShowNoticeForAnimEvent();
			SetupPromotionItmer();
		}
		
		protected override void OnGameStatusEventChanged(GameStatusChangedEvent data)
		{
			base.OnGameStatusEventChanged(data);
			ExecuteHidden();
			SetupPromotionItmer();
		}

		/// <summary>
		/// Refreshes the teatime button each time a quest ends.
		/// </summary>
		protected override void OnQuestEnd(ConversationEvent data)
		{
			SetupTeatime();
		}
		
		private void OnIAPQuestEvent(IAPQuestEventEvent data)
		{
			SetupTeatime();
		}
		
		protected override void OnLoadGameDataCompleted()
		{
			base.OnLoadGameDataCompleted();
			
			SetupTeatime();
		}
		#endregion
	}
}
