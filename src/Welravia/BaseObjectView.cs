/*
 * Base view for level objects. Awake caches the IsoObject and the TriggerBox and TriggerIcon
 * children. Initialize runs on kernel load: it subscribes to game events once per lifetime and
 * runs the setup sequence whenever _isInitialized is false. isObjectInUse follows the enabled
 * state and filters every subscription, so disabled pooled objects ignore events. AfterBind marks
 * binding finished, which gates the name and status handlers. The many empty virtual hooks are for
 * subclasses to fill in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using PixelCrushers.DialogueSystem;
using Kernel.FSM;
using DG.Tweening;
using uFrame.Kernel;

namespace Welravia
{
	[RequireComponent(typeof(IsoObject))]
	public class BaseObjectView : BaseObjectViewBase, IObjectPoolingAble
	{
		protected const float TRIGGER_ICON_OFFSET = 0.5f;
		protected const float TRIGGER_BOX_SIZE_OFFSET_X_DAMPING_PERCENT = 1f;
		/// <summary>
		/// Box height is scaled to 60%; the gossip UI's height offset uses the same factor.
		/// </summary>
		protected const float TRIGGER_BOX_SIZE_OFFSET_Y_DAMPING_PERCENT = 0.6f;

		protected const float ITEM_TRIGGER_BOX_SIZE_OFFSET_X_DAMPING_PERCENT = 3f;
		protected const float ITEM_TRIGGER_BOX_SIZE_OFFSET_Y_DAMPING_PERCENT = 1.8f;

		/// <summary>
		/// Lower bounds applied after the damping factors.
		/// </summary>
		protected const float TRIGGER_BOX_SIZE_X_MIN = 2.0f;
		protected const float TRIGGER_BOX_SIZE_Y_MIN = 1.2f;

		public IsoObject IsoObject { get; set; }

		protected Transform _trTriggerBox;
		protected Transform _trTriggerIcon;
		

		/// <summary>
		/// _didFirstInitialization guards the once-only subscriptions; _isInitialized guards setup
		/// and is cleared when a pooled object is reset.
		/// </summary>
		protected bool _didFirstInitialization = false;
		protected bool _isInitialized = false;
		protected bool _isObjectPoolObj = false;

		/// <summary>
		/// Mirrors the enabled state through OnEnable and OnDisable, and every event subscription
		/// filters on it.
		/// </summary>
		[HideInInspector]
		public bool isObjectInUse = false;

		protected override void OnEnable()
		{
			base.OnEnable();
			isObjectInUse = true;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			isObjectInUse = false;
		}

		public virtual void Awake()
		{
			IsoObject = GetComponent<IsoObject>();
			AssignTriggerVariable();
		}

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Initialize();
        }
        
        public override void AfterBind()
        {
            base.AfterBind();

			// Read by the name and status handlers, which ignore changes that arrive before
			// binding ends.
			BaseObject.IsUFrameBindingFinished = true;
        }

		// 뷰가 활성화 되기 전에 값을 바꾸거나 object pooling으로 활성화상태인 경우 처리 문제가 있음. 그런 문제 방지를 하기 위해 값 체크는 상황에 맞게 처리 부탁.
		public override void NameChanged(string value)
		{
			base.NameChanged(value);

			if (!BaseObject.IsUFrameBindingFinished) return;
	
			// Initialize later derives BaseObject.Name from this name with (Clone) removed.
			gameObject.name = value;
		}

		public override void SetupObjectExecuted(SetupObjectCommand command)
		{
		}

		public virtual void Initialize()
		{
			Debug.Log("Initialize", gameObject);
			Debug.LogFormat(gameObject, "_didFirstInitialization : {0}, _isInitialized : {1}", _didFirstInitialization, _isInitialized);

			// Subscriptions are tied to this view with DisposeWith; repeating them would run each
			// handler twice.
			if (!_didFirstInitialization)
			{
                SubscribeEvent();
				_didFirstInitialization = true;
			}

			if (!_isInitialized)
			{
                // Example: Lamp(Clone) becomes Lamp.
                BaseObject.Name = gameObject.name.Replace("(Clone)", string.Empty);
                Debug.Log("BaseObject.Name : " + BaseObject.Name, gameObject);

                ExecuteSetupObject(gameObject);
                SetupOverrideActorName();
				SetupViewComponent();
                _isInitialized = true;
			}
		}

		public virtual IEnumerator FadeIn()
		{
            yield break;
		}

		public virtual IEnumerator FadeOut(bool isActiveAfterFadeOut = false)
		{
            yield break;
		}

		public virtual void SetVisible(bool visible)
		{
		}

		protected virtual void AssignTriggerVariable()
		{
			if (_trTriggerBox == null)
				_trTriggerBox = transform.Find("TriggerBox");

			if (_trTriggerIcon == null)
				_trTriggerIcon = transform.Find("TriggerIcon");
		}

		/// <summary>
		/// 각 레벨에서는 SubscribeEvent를 오버라이딩함.
		/// </summary>
		protected virtual void SubscribeEvent()
		{
			//리셋될 때 OnEnable에서 값들의 순서 문제가 생길 수 있기 때문에
			//여기서 모두 이벤트를 등록함.
			
			//GameStatusChanged
			this.OnEvent<GameStatusChangedEvent>()
				.Where((GameStatusChangedEvent _) => isObjectInUse)
				.Subscribe((GameStatusChangedEvent a) =>
				{
					// Statuses not listed here are ignored.
					switch(a.Status)
					{
						case GameStatus.Normal:
							OnGameStatusNormalChanged(a);
							break;
						case GameStatus.Event:
							OnGameStatusEventChanged(a);
							break;
						case GameStatus.Popup:
							OnGameStatusPopupChanged(a);
							break;
						case GameStatus.Minigame:
							OnGameStatusMinigameChanged(a);
							break;
					}
				})
				.DisposeWith(this);
				
			//SaveGameData
			this.OnEvent<SaveGameDataEvent>()
				.Where((SaveGameDataEvent a) => isObjectInUse && a.State == SaveGameDataEventState.Ready)
				.Subscribe((SaveGameDataEvent _) =>
				{
					OnSaveGameDataReady();
				})
				.DisposeWith(this);
			
			//LoadGameData
			this.OnEvent<LoadGameDataEvent>()
				.Where((LoadGameDataEvent a) => isObjectInUse && a.State == LoadGameDataEventState.Completed)
				.Subscribe((LoadGameDataEvent _) =>
				{
					OnLoadGameDataCompleted();
				})
				.DisposeWith(this);
				
			//ResetAllData
			this.OnEvent<ResetAllDataEvent>()
				.Where((ResetAllDataEvent a) => isObjectInUse && a.State == ResetAllDataEventState.Ready)
				.Subscribe(OnResetAllDataReady)
				.DisposeWith(this);
				
			//LevelStartReady
			this.OnEvent<LevelStartReadyEvent>()
				.Where((LevelStartReadyEvent _) => isObjectInUse)
				.Subscribe(OnLevelStartReady)
				.DisposeWith(this);
				
			//LevelEndReady
			this.OnEvent<LevelEndReadyEvent>()
				.Where((LevelEndReadyEvent _) => isObjectInUse)
				.Subscribe(OnLevelEndReady)
				.DisposeWith(this);
				
			//QuestEnd
			this.OnEvent<ConversationEvent>()
				.Where((ConversationEvent a) => isObjectInUse
						&& a.EventType == EventType.Quest
						&& a.State == ConversationEventState.End)
				.Subscribe((ConversationEvent _) =>
				{
					OnQuestEnd();
				})
				.DisposeWith(this);

			//MinigameConversationEnd
			this.OnEvent<MinigameConversationEndEvent>()
				.Where((MinigameConversationEndEvent _) => isObjectInUse)	
				.Subscribe((MinigameConversationEndEvent _) =>
				{
					OnMinigameConversationEnd();
				})
				.DisposeWith(this);
		}

		protected virtual void SetupViewComponent()
		{
		}

		protected virtual void SetupOverrideActorName()
		{
		}

		public virtual void OnConversationStart(Transform actor)
		{
		}

		public virtual void OnConversationEnd(Transform actor)
		{
		}

		public virtual void OnConversationCancelled(Transform actor)
		{
		}

		// Subscribe 받을 곳
		// 리셋일 시에 처리할 내용들
		protected virtual void OnResetAllDataReady(ResetAllDataEvent data)
		{
		}

		protected virtual void OnSaveGameDataReady()
		{
		}

		protected virtual void OnLoadGameDataCompleted()
		{
			// Reruns the setup command so the view reflects the loaded data.
			ExecuteSetupObject(gameObject);
		}

		public virtual void OnGameStatusNormalChanged(GameStatusChangedEvent data)
		{
		}

		public virtual void OnGameStatusEventChanged(GameStatusChangedEvent data)
		{
		}

		public virtual void OnGameStatusPopupChanged(GameStatusChangedEvent data)
		{
		}

		public virtual void OnGameStatusMinigameChanged(GameStatusChangedEvent data)
		{
		}

		public virtual void OnLevelStartReady(LevelStartReadyEvent data)
		{
		}

		public virtual void OnLevelEndReady(LevelEndReadyEvent data)
		{
			// Only the End state resets the object; other level-end states are ignored.
			if (data.State == LevelEndReadyEventState.End)
			{
				ResetObject();
			}
		}

		public virtual void OnQuestEnd()
		{
		}

		public virtual void OnMinigameConversationEnd()
		{
		}
		
		public virtual void ResetObject()
		{
		}
	}
}
