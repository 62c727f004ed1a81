/*
 * Shows a quest prompt with a book button and a cancel button, filled from Dialogue System quest
 * fields when ShowQuestPopupUICommand arrives. OnActive and OnInactive replace the base versions
 * without calling them. Opening always switches to the Popup status and pushes a depth entry whose
 * close action is OnCloseButtonClicekd, while closing only pops that entry. The status is handed
 * back by the cancel coroutine or by OnCloseButtonClicekd, and the book button runs the caller's
 * OkCallback and then closes.
 */
using System.Collections;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.Serialization;

namespace Welravia
{
    public class BaseQuestPopupUIView : BaseQuestPopupUIViewBase
    {
        public enum QuestPopupState
        {
            None,
            Show,
            Ok,
            Cancel
        }

        private TMPro.TextMeshProUGUI _headerQuestText;
        private TMPro.TextMeshProUGUI _footerQuestText;
        private Button _bookButton; 
        private Button _cancelButton;
        private Image _BookButtonImage;

        protected override void Awake()
        {
            base.Awake();
            // All four objects are found by name directly under uiContainer.
            _headerQuestText = uiContainer.transform.Find("TextHeader").GetComponent<TMPro.TextMeshProUGUI>();
            _footerQuestText = uiContainer.transform.Find("TextFooter").GetComponent<TMPro.TextMeshProUGUI>();
            _bookButton = uiContainer.transform.Find("BtnBook").GetComponent<Button>();
            _BookButtonImage = _bookButton.GetComponent<Image>();
            _cancelButton = uiContainer.transform.Find("BtnCancel").GetComponent<Button>();
        }

        protected override void Initialize()
        {
            base.Initialize();
            BaseQuestPopupUI.PopupType = PopupType.OnScreen;
            
            LocalizeUI();
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();
            this.OnEvent<ShowQuestPopupUICommand>().Subscribe(ShowQuestPopup).DisposeWith(this);
            this.OnEvent<LanguageChangedEvent>().Subscribe(_ => { LocalizeUI(); }).DisposeWith(this);
        }

        public override void OnActive()
        {
            // The Popup status is published here even though Initialize sets PopupType to
            // OnScreen, because this override does not go through the base OnActive check.
            this.Publish(new GameStatusChangeCommand()
            {
                NextStatus = GameStatus.Popup
            });
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Push, OnCloseButtonClicekd));
            // Making the popup the last sibling draws it above the other UI under the same parent.
            transform.rectTransform().SetAsLastSibling();
        }

        public override void OnInactive()
        {
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
        }

        private void LocalizeUI()
        {
            // Only text styles are refreshed on a language change. The header and footer strings
            // are set in ShowQuestPopup, so a popup that is already open keeps the text of the
            // language it was opened in.
            AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(_headerQuestText,
                GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_Trigger_Description_Header);

            AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(_footerQuestText,
                GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_Trigger_Description_Footer);
        }

        private void ShowQuestPopup(ShowQuestPopupUICommand command)
        {
            // Both texts are localized fields of the quest named QuestInfo.MainName, read as
            // strings from the Dialogue System's Lua data.
            _headerQuestText.text = PixelCrushers.DialogueSystem.DialogueLua.GetLocalizedQuestField(command.QuestInfo.MainName, "EventName").AsString;
            _footerQuestText.text = PixelCrushers.DialogueSystem.DialogueLua.GetLocalizedQuestField(command.QuestInfo.MainName, "TriggerDescription").AsString;

            SetBookButtonImage(command.QuestInfo.MainName);
            // The cancel action starts the return coroutine on this component and captures the
            // quest name, which the coroutine uses to find the cancel position.
            SetButtonCallback(command.OkCallback, () => 
                StartCoroutine(OnTriggerWindowCancelCoroutine(command.QuestInfo.MainName)));
            // The "pen" sound plays once per show, before the popup becomes visible.
            this.Publish(new PlayEffectSoundCommand() { SoundName = "pen" });
            ExecuteShow();
        }

        private void SetButtonCallback(UnityEngine.Events.UnityAction okCallback, UnityEngine.Events.UnityAction cancelCallback)
        {
            _bookButton.onClick.RemoveAllListeners();
            if (okCallback != null)
            {
                _bookButton.onClick.AddListener(okCallback);
            }
            // The order differs from the modal popup: the caller's OkCallback runs first and
            // ExecuteClose runs after it.
            _bookButton.onClick.AddListener(ExecuteClose);
            _bookButton.gameObject.SetActive(true);

            // The buttons are reused for every quest, so their listeners are cleared on each show;
            // otherwise callbacks from earlier quests would also run.
            _cancelButton.onClick.RemoveAllListeners();
            if (cancelCallback != null)
            {
                _cancelButton.onClick.AddListener(cancelCallback);
            }
            _cancelButton.onClick.AddListener(ExecuteClose);
            _cancelButton.gameObject.SetActive(true);
        }

        private IEnumerator OnTriggerWindowCancelCoroutine(string questMainName)
        {
            Debug.Log("[OnTriggerWindowCancel]");
            // cancel 버튼 시 플레이어 Quest시작 위치로 돌아감
            var cancelPosName = "QuestCancel_" + questMainName;
            // The position object is looked up by naming convention; for example, MainName Quest_3
            // gives QuestCancel_Quest_3.
            var goCancelPos = MMTools.GetObject(ObjectType.Position_QuestCancel, cancelPosName);
            // If no such object exists the player is not moved, but the status is still restored
            // below.
            if (goCancelPos != null)
            {
                // The coroutine waits for the move to finish, so the previous status returns only
                // once the player is in place.
                yield return StartCoroutine(MMHelper.ReturnPlayerToPos(goCancelPos.transform));

            }
            // PrevPopupType is fixed to OnScreen here, not read from any popup's PopupType.
            this.Publish(new GameStatusChangeToPrevStatusCommand()
            {
                PrevPopupType = PopupType.OnScreen
            });
        }

        // Quest Popup 스프라이트
        private void SetBookButtonImage(string questMainName)
        {
            Debug.Log("questMainName : " + questMainName);
            // Quest_1 gets the first-page sprite, Quest_17 the last-page sprite, and every other
            // name, including unknown ones, the intermediate sprite.
            if (questMainName == "Quest_1")
            { 
                _BookButtonImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GameDataEditor.GDEItemKeys.Game_Sprite_Sprite_UI_QuestPopup_BookFullFirst,
                      ResourceManager.CacheLifeTime.None);
            }
            else if (questMainName == "Quest_17")
            {
                _BookButtonImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GameDataEditor.GDEItemKeys.Game_Sprite_Sprite_UI_QuestPopup_BookFullLast,
                      ResourceManager.CacheLifeTime.None);
            }
            else
            {
                _BookButtonImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GameDataEditor.GDEItemKeys.Game_Sprite_Sprite_UI_QuestPopup_BookFullIntermediate,
                      ResourceManager.CacheLifeTime.None);
            }
        }

        private void OnCloseButtonClicekd()
        {
            // This is the close action pushed onto the depth stack in OnActive. It restores the
            // previous status, passing BasePopupUI.PopupType, and then closes the popup.
            this.Publish(new GameStatusChangeToPrevStatusCommand()
            {
                PrevPopupType = BasePopupUI.PopupType
            });
            ExecuteClose();
        }
    }
}
