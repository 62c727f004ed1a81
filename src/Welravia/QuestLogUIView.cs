using GameDataEditor;
using PixelCrushers.DialogueSystem;
using TMPro;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Extensions;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Views;
using UniRx;
using UnityEngine;

namespace Welravia
{
    /// <summary>
    /// 특정 액션(노드?) 수행 시, UI 좌측 하단에 출력(Quest)되고 있는 것 처럼 구현했습니다.
    /// 다른 Prefab에서 켜는 것 처럼 보여도 내부에서 이벤트 바인딩을 통해서 구현하였습니다.
    /// 보여만주는 요소임.
    /// </summary>
    public class QuestLogUIView : QuestLogUIViewBase
    {
        private TextMeshProUGUI _questName;

        protected override void Awake()
        {
            base.Awake();

            uiContainer.gameObject.SetActive(false);
            _questName = uiContainer.transform.Find("TextQuestName").GetComponent<TextMeshProUGUI>();
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<IAPQuestEventEvent>()
                .Subscribe(OnIAPQuestEvent)
                .DisposeWith(this);

            if (Debug.isDebugBuild)
            {
                this.OnEvent<EventConditionDataChangedFromDebugEvent>()
                    .Subscribe(OnEventConditionDataChangedFromDebugEvent)
                    .DisposeWith(this);
            }
        }

        /// <summary>
        /// Spec : #QuestEnd 퀘스트 완료했을 때
        /// </summary>
        /// <param name="data"></param>
        protected override void OnQuestEnd(ConversationEvent data)
        {
            SetQuestName(data.EventInfo.QuestInfo);
        }

        /// <summary>
        /// Spec : #Misson.NoticeEnd IAP 미션 종료 알림 
        /// </summary>
        /// <param name="data"></param>
        private void OnIAPQuestEvent(IAPQuestEventEvent data)
        {
            SetQuestName(null);
        }

        /// <summary>
        /// Spec : #LoadSaveData 저장된 데이터 모든 시스템에 반영
        /// </summary>
        protected override void OnLoadGameDataCompleted()
        {
            base.OnLoadGameDataCompleted();

            var lastSavedQuestFullName = DialogueLua.GetVariable("LastSavedQuestFullName").AsString;

            if (MMTools.IsNullOrEmptyOrNil(lastSavedQuestFullName))
            {
                Debug.Log("LastSavedQuestFullName is null or empty");
                SetQuestName((EventDetailInfo) null);
            }
            else
            {
                var eventDetailInfo = new EventDetailInfo(lastSavedQuestFullName);
                SetQuestName(eventDetailInfo);
            }
        }

        /// <summary>
        /// 진행중인 퀘스트 이름을 표시하고, 없거나 완료된 경우 숨깁니다.
        /// </summary>
        /// <param name="eventDetailInfo"></param>
        private void SetQuestName(EventDetailInfo eventDetailInfo)
        {
            if (eventDetailInfo == null || eventDetailInfo.IsCompleted())
            {
                uiContainer.gameObject.SetActive(false);
                _questName.text = string.Empty;
                return;
            }

            _questName.text = DialogueLua.GetLocalizedQuestField(eventDetailInfo.MainName, "EventName").AsString;
            uiContainer.gameObject.SetActive(true);
        }

        /// <summary>
        /// 에디터에서 퀘스트 진행도를 넘겼을 때 UI에 변경된 퀘스트 이름 반영하기
        /// </summary>
        /// <param name="data"></param>
        private void OnEventConditionDataChangedFromDebugEvent(EventConditionDataChangedFromDebugEvent data)
        {
            var lastSavedQuestFullName = DialogueLua.GetVariable("LastSavedQuestFullName").AsString;

            if (MMTools.IsNullOrEmptyOrNil(lastSavedQuestFullName))
            {
                Debug.Log("lastSavedQuestFullName is null or empty");
                SetQuestName((EventDetailInfo) null);
            }
            else
            {
                var eventDetailInfo = new EventDetailInfo(lastSavedQuestFullName);
                SetQuestName(eventDetailInfo);
            }
        }
    }
}
