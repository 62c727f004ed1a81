/*
 * Runs the pause popup. It finds its buttons and labels, binds click handlers and localizes the
 * text on init and on language change. When the popup opens, it sets the game status to Popup,
 * pushes a UI-depth entry holding its close handler, and freezes time one frame later. When it
 * closes, it pops that entry, cancels a freeze that has not happened yet and restores time scale
 * 1. Quit and return-to-menu both go through a yes/no modal before acting.
 */
using UnityEngine;
using TMPro;
using uFrame.Kernel;
using uFrame.MVVM.Views;
using UniRx;
using uFrame.MVVM.Bindings;
using GameDataEditor;
using UnityEngine.UI;
using System.Collections;
using PixelCrushers.DialogueSystem;

namespace Welravia
{
    public class PauseUIView : PauseUIViewBase
    {
        private TMPro.TextMeshProUGUI _textTitle;
        private Button _btnSaveGame;
        private Button _tutorialButton;
        private Button _btnToMenu;
        private Button _btnQuitGame;
        private Button _btnClose;

        private TMPro.TextMeshProUGUI _textSaveGameButton;
        /// <summary>
        /// Holds the label found under the tutorial button.
        /// </summary>
        private TMPro.TextMeshProUGUI _textAchievementButton;
        private TMPro.TextMeshProUGUI _textToMenuButton;
        private TMPro.TextMeshProUGUI _textQuitGameButton;
        private TMPro.TextMeshProUGUI _textCloseButton;

        /// <summary>
        /// Kept so that reopening the popup stops the previous freeze sequence before starting a
        /// new one.
        /// </summary>
        private Coroutine _coroutinePauseClickSequence;

        protected override void Awake()
        {
            base.Awake();

            // Expects PnlBackground with ImageTitle/TextTitle, BtnClose and a GroupButton holding
            // the four menu buttons.
            Transform background = uiContainer.transform.Find("PnlBackground");
            Transform groupButton = background.Find("GroupButton");

            _textTitle = background.Find("ImageTitle/TextTitle").GetComponent<TextMeshProUGUI>();
            _btnClose = background.Find("BtnClose").GetComponent<Button>();
            _btnSaveGame = groupButton.Find("BtnSaveGame").GetComponent<Button>();
            _tutorialButton = groupButton.Find("BtnTutorial").GetComponent<Button>();
            _btnToMenu = groupButton.Find("BtnToMenu").GetComponent<Button>();
            _btnQuitGame = groupButton.Find("BtnQuitGame").GetComponent<Button>();

            _textSaveGameButton = _btnSaveGame.GetComponentInChildren<TextMeshProUGUI>();
            _textAchievementButton = _tutorialButton.GetComponentInChildren<TextMeshProUGUI>();
            _textToMenuButton = _btnToMenu.GetComponentInChildren<TextMeshProUGUI>();
            _textQuitGameButton = _btnQuitGame.GetComponentInChildren<TextMeshProUGUI>();
            _textCloseButton = _btnClose.GetComponentInChildren<TextMeshProUGUI>();
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_btnSaveGame, OnSaveGameClicked);
            this.BindButtonToHandler(_tutorialButton, OnTutorialClicked);
            this.BindButtonToHandler(_btnToMenu, OnToMenuClicked);
            this.BindButtonToHandler(_btnQuitGame, OnQuitGameClicked);
            this.BindButtonToHandler(_btnClose, OnCloseButtonClicekd);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenPauseUICommand>().Subscribe(_ =>
            {
                // Opening only sets IsActive on the view model; OnActive then runs the activation
                // steps.
                this.PauseUI.IsActive = true;
            }).DisposeWith(this);

            this.OnEvent<LanguageChangedEvent>().Subscribe(_ =>
            {
                LocalizeUI();
            }).DisposeWith(this);
        }

        protected override void Initialize()
        {
            base.Initialize();
            PauseUI.PopupType = PopupType.OnScreen;

            LocalizeUI();
        }

        void LocalizeUI()
        {
            _textTitle.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Setting);
            _textSaveGameButton.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Pause_Menu_Button_SaveGame);
            _textAchievementButton.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Pause_Menu_Button_Tutorial);
            _textToMenuButton.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Pause_Menu_Button_ToMenu);
            _textQuitGameButton.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Pause_Menu_Button_QuitGame);

            AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(_textTitle, GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_Pause_Title);
            AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(_textSaveGameButton, GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_Pause_Menu_Button_Text);
            AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(_textAchievementButton, GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_Pause_Menu_Button_Text);
            AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(_textToMenuButton, GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_Pause_Menu_Button_Text);
            AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(_textQuitGameButton, GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_Pause_Menu_Button_Text);
        }
                
        public override void OnActive()
        {
            this.Publish(new GameStatusChangeCommand { NextStatus = GameStatus.Popup });
            // The depth entry carries the close handler, so whatever handles UI depth can close
            // this popup.
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Push, OnCloseButtonClicekd));
            
            if (_coroutinePauseClickSequence != null)
            {
                StopCoroutine(_coroutinePauseClickSequence);
            }

            _coroutinePauseClickSequence = StartCoroutine(PauseClickSequence());
            // Moves the popup to last place among its siblings, so Unity UI draws it on top of
            // them.
            transform.rectTransform().SetAsLastSibling();
        }
        
        public override void OnInactive()
        {
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
            // Stopping coroutines cancels the pending freeze if the popup closes before its frame
            // comes, and time scale returns to 1 in every case.
            base.StopAllCoroutines();
            Time.timeScale = 1;
        }

        private void OnQuitGameClicked()
        {
            Debug.Log("[OnQuitGameClicked]");

            ShowModalPopupCommand model = default(ShowModalPopupCommand);
            model.Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Quit_Header);
            model.Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_QuitInGame_Description);
            model.YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Yes);
            model.NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_No);
            // Only Yes acts, by quitting the application; No has no callback.
            model.YesCallback = () =>
            {
                Application.Quit();
            };
            model.NoCallback = null;

            this.Publish<ShowModalPopupCommand>(model);
        }

        private void OnToMenuClicked()
        {
            Debug.Log("[OnToMenuClicked]");

            this.Publish<ShowModalPopupCommand>(new ShowModalPopupCommand
            {
                Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_ToMainMenu_Header),
                Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_ToMainMenu_Description),
                YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Yes),
                NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_No),
                YesCallback = () =>
                {
                    ToMenuConfirm();
                },
                NoCallback = null
            });
        }

        private void ToMenuConfirm()
        {
            // Order: set the game status, close the popup, clear the music, then change scenes.
            this.Publish(new GameStatusChangeCommand { NextStatus = GameStatus.GameToMainMenu });
            PauseUI.IsActive = false;
            this.Publish(default(ClearAllMusicCommand));
            
            this.Publish(new SceneTransitionCommand
            {
                UnloadSceneName = DialogueLua.GetVariable("CurSceneName").AsString,
                LoadSceneName = "MainMenuScene",
                LoadingType = LoadingType.BlackScreen
            });
        }


        void OnTutorialClicked()
        {

            // Closes the pause popup first, then asks for the tutorial in the "Interaction"
            // category.
            OnCloseButtonClicekd();

            this.Publish<OpenTutorialCommand>(new OpenTutorialCommand { category = "Interaction" });
        }

        void OnSaveGameClicked()
        {
            // Saves with the player position and shows a system message.
            this.Publish<SaveGameDataCommand>(new SaveGameDataCommand { ShouldSavePlayerPosition = true, UseSystemMessage = true});
        }

        IEnumerator PauseClickSequence()
        {
            Debug.Log("[PauseClickSequence]");
            // Save is disabled while a quest is active; this is checked again each time the popup
            // opens.
            _btnSaveGame.interactable = !MMTools.GameManager.EventManager.QuestManager.IsOnQuest;
            yield return null;
            // Time freezes one frame after opening, not in the activation call itself.
            Time.timeScale = 0;
        }

        private void OnCloseButtonClicekd()
        {
            // Returns to the previous status along with this popup's type, then closes the popup.
            this.Publish(new GameStatusChangeToPrevStatusCommand { PrevPopupType = this.BasePopupUI.PopupType });
            this.ExecuteClose();
        }
    }
}
