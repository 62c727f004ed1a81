/*
 * Drives a game screen or pop-up from its view model by playing Show, Hide and Hidden animator
 * triggers when the matching commands run, and by toggling uiContainer when the active state
 * changes. Awake caches the Animator, KernelLoaded then calls Initialize, Bind calls
 * SubscribeEvent, and AfterBind sets BaseUI.IsUFrameBindingFinished, which IsActiveChanged
 * requires before it acts. Game events are filtered and passed to empty virtual hooks for
 * subclasses to override. Every subscription is attached with DisposeWith(this), so it lasts only
 * as long as the view.
 */
using uFrame.Kernel;
using Welravia;
using System.Linq;
using Kernel.Utility;
using UnityEngine;
using UnityEngine.UI;
using uFrame.IOC;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UniRx;

namespace Welravia
{
    /// <summary>
    /// This class represents a base View for screens or pop-ups in the game.
    /// It handles displaying the view and subscribing to game events.
    /// The animation state is managed through the Animator.
    /// </summary>
    public class BaseUIView : BaseUIViewBase
    {
        /// <summary>
        /// This is the UI game object that encompasses the screen.
        /// </summary>
        public GameObject uiContainer;

        /// <summary>
        /// Stays null when no Animator sits on the same GameObject, and every command handler then
        /// skips its animation step.
        /// </summary>
        protected Animator _animator;

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected virtual void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        /// <summary>
        /// 커널이 로드된 후 초기화.
        /// </summary>
        public override void KernelLoaded()
        {
            base.KernelLoaded();
            // Initialize runs only after base.KernelLoaded has returned, so overrides run after
            // the base kernel setup.
            Initialize();
        }

        /// <summary>
        /// 이벤트 핸들러를 구독.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            // Overrides of SubscribeEvent must call the base version, or the save, load, reset,
            // quest, status and level hooks below stop receiving events.
            SubscribeEvent();
        }

        public override void AfterBind()
        {
            base.AfterBind();
            // Until this flag is set, IsActiveChanged returns early, so active-state changes made
            // during binding neither call the hooks nor toggle the container.
            BaseUI.IsUFrameBindingFinished = true;
        }

        /// <summary>
        /// 활성 상태가 바뀔 때 컨테이너의 활성 상태를 맞춘다.
        /// </summary>
        /// <param name="active"></param>
        public override void IsActiveChanged(bool active)
        {
            // An early return here leaves uiContainer in whatever state the scene gave it.
            if (!BaseUI.IsUFrameBindingFinished) return;

            Debug.Log($"IsActiveChanged : {active}", gameObject);

            if (active)
            {
                // The hooks run before the container is toggled, so OnInactive still sees
                // uiContainer active and OnActive sees it inactive.
                OnActive();
            }
            else
            {
                OnInactive();
            }

            // uiContainer must be assigned, because nothing here checks it for null.
            uiContainer.SetActive(active);
        }

        public virtual void OnActive()
        {
            //최상의 자리로 이동
            if (transform.rectTransform() != null) transform.rectTransform().SetAsLastSibling();
        }

        public virtual void OnInactive()
        {
        }

        /// <summary>
        /// 오브젝트가 활성화 상태가 되었을 때 실행할 명령어.
        /// Trigger Show 호출
        /// </summary>
        /// <param name="command"></param>
        public override void ShowExecuted(ShowCommand command)
        {
            Debug.Log("ShowExecuted", gameObject);
            // IsActive is assigned only when it is false, so showing an already active view leaves
            // the state alone. Hide does not clear it.
            if (BaseUI.IsActive == false) BaseUI.IsActive = true;

            if (_animator != null)
            {
                // Clearing all three triggers first stops a trigger from an earlier command from
                // firing later. For example, Show followed quickly by Hide leaves only Hide set.
                ResetAniamtorTrigger();
                _animator.SetTrigger("Show");
            }
        }

        /// <summary>
        /// BaseUI.Hide() 호출 시 실행할 명령어
        /// Animator의 Trigger Hide를 호출한다
        /// </summary>
        /// <param name="command"></param>
        public override void HideExecuted(HideCommand command)
        {
            Debug.Log("HideExecuted", gameObject);

            if (_animator != null)
            {
                // The reset here follows the same reasoning as in ShowExecuted, so a pending Show
                // cannot fire after Hide.
                ResetAniamtorTrigger();
                _animator.SetTrigger("Hide");
            }
        }

        /// <summary>
        /// BaseUI.HideAnimationEvent()함수를 호출 시 실행할 명령어
        /// Animator의 Trigger Hidden을 호출한다
        /// </summary>
        /// <param name="command"></param>
        public override void HiddenExecuted(HiddenCommand command)
        {
            Debug.Log("HiddenExecuted", gameObject);

            if (_animator != null)
            {
                // Hidden goes through the same reset, so only the Hidden trigger remains set.
                ResetAniamtorTrigger();
                _animator.SetTrigger("Hidden");
            }
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void SubscribeEvent()
        {
            // Only the Ready state of saves, the Completed state of loads and the Ready state of
            // full resets reach the hooks. Every other state is filtered out.
            this.OnEvent<SaveGameDataEvent>()
                .Where(a => a.State == SaveGameDataEventState.Ready)
                .Subscribe(_ => OnSaveGameDataReady()).DisposeWith(this);
            this.OnEvent<LoadGameDataEvent>()
                .Where(a => a.State == LoadGameDataEventState.Completed)
                .Subscribe(_ => OnLoadGameDataCompleted()).DisposeWith(this);
            this.OnEvent<ResetAllDataEvent>()
                .Where(a => a.State == ResetAllDataEventState.Ready)
                .Subscribe(_ => OnResetAllDataReady()).DisposeWith(this);

            // Both reset commands pass through with no filter, and the command object is handed to
            // its hook.
            this.OnEvent<ResetGDEDataCommand>()
                .Subscribe(OnResetGDEData).DisposeWith(this);

            this.OnEvent<ResetGameDataCommand>()
                .Subscribe(OnResetGameData).DisposeWith(this);

            // Only conversations of Quest type that reach the End state call OnQuestEnd.
            this.OnEvent<ConversationEvent>()
                .Where(a => a.EventType == EventType.Quest && a.State == ConversationEventState.End)
                .Subscribe(OnQuestEnd).DisposeWith(this);

            // Every status change reaches the handler, which picks the hook.
            this.OnEvent<GameStatusChangedEvent>().Subscribe(GameStatusChangedEventHandler).DisposeWith(this);

            //level
            this.OnEvent<LevelStartReadyEvent>()
                .Subscribe(OnLevelStartReady).DisposeWith(this);

            this.OnEvent<LevelEndReadyEvent>()
                .Subscribe(OnLevelEndReady).DisposeWith(this);

        }

   

        /// <summary>
        /// SubscribeEvent 안에서 OnEvent 로 이벤트를 구독하는 곳에서 같이 호출하면 된다.
        /// </summary>
        protected virtual void OnSaveGameDataReady()
        {
        }

        /// <summary>
        /// SubscribeEvent 안에서 OnEvent 로 이벤트를 구독하는 곳에서 같이 호출하면 된다.
        /// </summary>
        protected virtual void OnLoadGameDataCompleted()
        {
        }

        /// <summary>
        /// SubscribeEvent 안에서 OnEvent 로 이벤트를 구독하는 곳에서 같이 호출하면 된다.
        /// </summary>
        protected virtual void OnResetAllDataReady()
        {
        }

        /// <summary>
        /// SubscribeEvent 안에서 OnEvent 로 이벤트를 구독하는 곳에서 같이 호출하면 된다.
        /// </summary>
        /// <param name="command"></param>
        protected virtual void OnResetGDEData(ResetGDEDataCommand command)
        {
        }

        /// <summary>
        /// SubscribeEvent 안에서 OnEvent 로 이벤트를 구독하는 곳에서 같이 호출하면 된다.
        /// </summary>
        /// <param name="command"></param>
        protected virtual void OnResetGameData(ResetGameDataCommand command)
        {
        }

        protected virtual void OnQuestEnd(ConversationEvent data)
        {
        }

        #region OnLevel

        /// <summary>
        /// SubscribeEvent 안에서 OnEvent 로 이벤트를 구독하는 곳에서 같이 호출하면 된다.
        /// </summary>
        /// <param name="data"></param>
        protected virtual void OnLevelStartReady(LevelStartReadyEvent data)
        {
        }

        /// <summary>
        /// SubscribeEvent 안에서 OnEvent 로 이벤트를 구독하는 곳에서 같이 호출하면 된다.
        /// </summary>
        /// <param name="data"></param>
        protected virtual void OnLevelEndReady(LevelEndReadyEvent data)
        {
        }


        #endregion OnLevel

        #region CommonEvents

        /// <summary>
        /// Only four statuses call a hook. Any other GameStatus value falls through the switch and
        /// is ignored.
        /// </summary>
        protected void GameStatusChangedEventHandler(GameStatusChangedEvent data)
        {
            switch (data.Status)
            {
                case GameStatus.GameToMainMenu:
                    OnGameStatusGameToMainMenuChanged(data);
                    break;
                case GameStatus.Normal:
                    OnGameStatusNormalChanged(data);
                    break;
                case GameStatus.Event:
                    OnGameStatusEventChanged(data);
                    break;
                case GameStatus.Popup:
                    OnGameStatusPopupChanged(data);
                    break;
            }
        }

        protected virtual void OnGameStatusGameToMainMenuChanged(GameStatusChangedEvent data)
        {
        }

        protected virtual void OnGameStatusNormalChanged(GameStatusChangedEvent data)
        {
        }

        protected virtual void OnGameStatusEventChanged(GameStatusChangedEvent data)
        {
        }

        protected virtual void OnGameStatusPopupChanged(GameStatusChangedEvent data)
        {
        }

        #endregion CommonEvents

        /// <summary>
        /// reset all trigger
        /// </summary>
        protected virtual void ResetAniamtorTrigger()
        {
            // These names must match the Animator's trigger parameters. A subclass that adds
            // triggers can override this method to clear them as well.
            _animator.ResetTrigger("Show");
            _animator.ResetTrigger("Hide");
            _animator.ResetTrigger("Hidden");
        }
    }
}
