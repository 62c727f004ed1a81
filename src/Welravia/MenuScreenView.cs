/*
 * Drives the main menu screen: it looks up its widgets by fixed child paths in Awake and wires
 * button clicks in Bind. In Initialize it localizes text and sprites, sets the reset button's
 * state, picks between the title-and-tap prompt and the menu panel, and fills in the version
 * label. Whether a save file exists decides both the play button sprite and whether the play
 * button starts a new game or continues. Language changes re-run the localization, and reset and
 * quit go through modal popups published as commands whose callbacks lead back here.
 */
using System;
using System.Collections;
using Mz;
using Mz.Audio.Entitiess;
using PixelCrushers.DialogueSystem;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Events;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Welravia
{
    public class MenuScreenView : MenuScreenViewBase
    {
        // Mainmenu
        [Inject("MainMenuRoot")] public MainMenuRootViewModel mainMenuRoot;

        /// <summary>
        /// Parent of the stick menu, side menu and terms buttons; SetupMenuScreenTitle or
        /// OnTapToStart activates it.
        /// </summary>
        private Transform _trPnlMenu;

        private Button _btnPlayGame;
        private Button _btnIllustGallery;
        private Button _btnCredit;
        private Button _bookIntroductionButton;
        private Button _btnLanguage;
        private Button _btnReset;
        private TextMeshProUGUI _version;
        private Button _btnTermsOfService;
        private Button _btnPrivacyPolicy;
        private TextMeshProUGUI _textTermsOfService;
        private TextMeshProUGUI _textPrivacyPolicy;

        private Image _imgTitle;
        private Button _btnTapToStart;
        private TextMeshProUGUI _textTapToStart;

        private Transform _bookIntroduction;
        private TextMeshProUGUI _bookDescription;
        private Button _closeBookIntroductionButton;
        protected override void Awake()
        {
            base.Awake();
            
            // Every Find below uses a fixed hierarchy path. A renamed or moved child makes Find
            // return null and the chained GetComponent throw, so the prefab layout and these
            // strings must change together.
            var background = uiContainer.transform.Find("Background");
            _imgTitle = background.Find("ImgTitle").GetComponent<Image>();

            _btnTapToStart = background.Find("BtnTapToStart").GetComponent<Button>();
            _textTapToStart = _btnTapToStart.transform.Find("TextTapToStart").GetComponent<TextMeshProUGUI>();
            
            _trPnlMenu = uiContainer.transform.Find("PnlMenu");
            _btnPlayGame = _trPnlMenu.Find("PnlStickMenu/BtnPlayGame").GetComponent<Button>();
            _btnCredit = _trPnlMenu.Find("PnlStickMenu/BtnCredit").GetComponent<Button>();
            _bookIntroductionButton = _trPnlMenu.Find("PnlStickMenu/BtnBookIntroduction").GetComponent<Button>();
            _btnLanguage = _trPnlMenu.Find("PnlSideMenu/BtnLanguage").GetComponent<Button>();
            _btnReset = _trPnlMenu.Find("PnlSideMenu/BtnReset").GetComponent<Button>();
            _version = background.Find("TextVersion").GetComponent<TextMeshProUGUI>();

            _btnTermsOfService = _trPnlMenu.Find("Terms/BtnTermsOfService").GetComponent<Button>();
            _btnPrivacyPolicy = _trPnlMenu.Find("Terms/BtnPrivacyPolicy").GetComponent<Button>();
            _textTermsOfService = _btnTermsOfService.transform.Find("Text").GetComponent<TextMeshProUGUI>();
            _textPrivacyPolicy = _btnPrivacyPolicy.transform.Find("Text").GetComponent<TextMeshProUGUI>();
            
            _bookIntroduction = uiContainer.transform.Find("BookIntroduction");
            _bookDescription = _bookIntroduction.Find("TextIntroduction").GetComponent<TextMeshProUGUI>();
            _closeBookIntroductionButton = _bookIntroduction.Find("BtnClose").GetComponent<Button>();
        }

        public override void Bind()
        {
            base.Bind();
            
            Debug.Log("_btnTapToStart == null : " + (_btnTapToStart == null));
            // The tap handler starts a coroutine instead of acting at once, so the menu panel can
            // appear after a delay.
            this.BindButtonToHandler(_btnTapToStart, () => { StartCoroutine(OnTapToStart()); });
            this.BindButtonToHandler(_btnPlayGame, OnPlayGameClicked);
            // The book introduction is opened and closed by toggling its GameObject directly, with
            // no view model state behind it.
            this.BindButtonToHandler(_bookIntroductionButton, () => { _bookIntroduction.gameObject.SetActive(true); });
            this.BindButtonToHandler(_btnLanguage, OnLanguageBtnClicked);
            this.BindButtonToHandler(_btnReset, OnResetClicked);
            this.BindButtonToHandler(_btnTermsOfService, OnTermsOfServiceClicked);
            this.BindButtonToHandler(_btnPrivacyPolicy, OnPrivacyPolicyClicked);
            this.BindButtonToHandler(_closeBookIntroductionButton, () => { _bookIntroduction.gameObject.SetActive(false); });
        }
        protected override void Initialize()
        {
            Debug.Log("[MenuScreen - Initialize]");
            base.Initialize();
            // Localization runs before SetupMenuScreenTitle, so texts and the play button sprite
            // are set before any panel is activated.
            this.LocalizeUI();
            this.SetupResetBtn();
            // Reads the injected mainMenuRoot, which must be set by the time Initialize runs.
            this.SetupMenuScreenTitle();
            this.SetVerstion();
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();
            // Re-localizes on every LanguageChangedEvent; DisposeWith ties the subscription to
            // this view, so it ends when the view is disposed.
            this.OnEvent<LanguageChangedEvent>().Subscribe(_ =>
            {
                LocalizeUI();
            }).DisposeWith(this);
        }

        // localize
        void LocalizeUI()
        {
            LocalizeImage();
            LocalizeText();
        }

        private void LocalizeImage()
        {
            Debug.Log("[LocalizeSprite]");
            // The only localized image is the play button, whose sprite depends on the language
            // and on whether a save exists.
            SetupPlayGameButtonTitle();
        }

        private void LocalizeText()
        {
            // Each label gets both its text and a style from the localization data; the book
            // description below gets text only.
            _textTapToStart.text = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_TapToStart);
            ResourceManager.Instance.SetTextStyleFromLocalization(_textTapToStart, GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_MainMenu_TapToStart);

            _textTermsOfService.text = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_Button_TermsOfService);
            ResourceManager.Instance.SetTextStyleFromLocalization(_textTermsOfService, GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_MainMenu_Terms);

            _textPrivacyPolicy.text = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_Button_PrivacyPolicy);
            ResourceManager.Instance.SetTextStyleFromLocalization(_textPrivacyPolicy, GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_MainMenu_Terms);

            _bookDescription.text = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_BookIntroduction);
        }

        private void SetupResetBtn()
        {
            // Reset is disabled only when no usable save exists and the first ending was never
            // seen. An empty save with the ending seen leaves it enabled, and any existing save
            // enables it regardless.
            if (MMTools.IsSaveFileNonExistantOrEmpty("/Resources/Data/", "SaveData.txt"))
            {
                if (MMTools.DidSeeFirstEnding() == false)
                {
                    _btnReset.interactable = false;
                }
                else
                {
                    _btnReset.interactable = true;
                }
            }
            else
            {
                _btnReset.interactable = true;
            }
        }

        private void SetupPlayGameButtonTitle()
        {
            // The sprite choice uses the same save check as OnPlayGameClicked: a missing or empty
            // save shows the new-game title, otherwise the continue title.
            Image btnImage = _btnPlayGame.transform.GetComponent<Image>();

            if (MMTools.IsSaveFileNonExistantOrEmpty("/Resources/Data/", "SaveData.txt"))
            {
                btnImage.sprite = ResourceManager.Instance.GetLocalizedSpriteByGDEKey(GameDataEditor.GDEItemKeys.Game_Sprite_Sprite_UI_Main_Menu_Title_NewGame, ResourceManager.CacheLifeTime.None);
            }
            else
            {
                btnImage.sprite = ResourceManager.Instance.GetLocalizedSpriteByGDEKey(GameDataEditor.GDEItemKeys.Game_Sprite_Sprite_UI_Main_Menu_Title_ContinueGame, ResourceManager.CacheLifeTime.None);
            }

            // Resizes the image to the sprite just assigned, so the button takes that sprite's own
            // dimensions.
            btnImage.SetNativeSize();
        }

        private void SetupMenuScreenTitle()
        {
            Debug.Log("[CheckAndSetupMenuScreen]");
            // On the first main menu since login, the title and tap prompt are shown and the menu
            // waits for a tap; later visits show the menu panel at once.
            if (mainMenuRoot.IsFirstMainMenuSinceLogin)
            {
                _imgTitle.gameObject.SetActive(true);

                _btnTapToStart.gameObject.SetActive(true);
            }
            else
            {
                _trPnlMenu.gameObject.SetActive(true);
            }
        }

        private IEnumerator OnTapToStart()
        {
            Debug.Log("[MenuScreen - TapToStart]");

            // The tap button is hidden first, so it cannot be tapped again to start a second
            // coroutine during the wait.
            _btnTapToStart.gameObject.SetActive(false);

            // The menu panel appears one second after the tap.
            yield return new WaitForSeconds(1.0f);

            _trPnlMenu.gameObject.SetActive(true);
        }
        private void OnPlayGameClicked()
        {
            // Disables the menu buttons before anything else, so further clicks are ignored while
            // the game starts.
            this.SetButtonInteractable(false);

            // Clears the menu music layer, then requests a music refresh with two timing values.
            this.Publish(new ClearMusicCommand() { SoundLayer = SoundLayer.Menu });
            this.Publish(new RefreshMusicCommand(1f, 1.5f));

            // Uses the same save check as the button sprite, so the title shown matches the action
            // taken.
            if (MMTools.IsSaveFileNonExistantOrEmpty("/Resources/Data/", "SaveData.txt"))
            {
                MenuScreen.ExecuteSelectNewGame();
            }
            else
            {
                MenuScreen.ExecuteSelectContinue();
            }
        }

        private void OnLanguageBtnClicked()
        {
            this.Publish(new OpenLanguageUICommand());
        }

        private void OnTermsOfServiceClicked()
        {
            // Only the exact language code "kr" selects the Korean page; every other language,
            // including a null one, gets the English page.
            if (string.Equals(Localization.Language, "kr"))
            {
                Application.OpenURL("http://studio.example/home/terms-of-service-kor.html");
            }
            else
            {
                Application.OpenURL("http://studio.example/home/terms-of-service-eng.html");
            }
        }

        private void OnPrivacyPolicyClicked()
        {
            if (string.Equals(Localization.Language, "kr"))
            {
                Application.OpenURL("http://studio.example/home/privacy-policy-kor.html");
            }
            else
            {
                Application.OpenURL("http://studio.example/home/privacy-policy-eng.html");
            }
        }

        private void SetButtonInteractable(bool active)
        {
            // Covers the play, credit, language, reset and terms buttons; the tap-to-start and
            // book-introduction buttons are left as they are.
            _btnPlayGame.interactable = active;
            _btnCredit.interactable = active;
            _btnLanguage.interactable = active;
            _btnReset.interactable = active;
            _btnTermsOfService.interactable = active;
            _btnPrivacyPolicy.interactable = active;
        }

        private void SetVerstion()
        {
            // Produces v followed by the game version and, in parentheses, the default dialogue
            // database version. For example, game version 1.2.0 and database version 7 give
            // "v1.2.0(7)".
            _version.text = string.Format("v{0}({1})", MMTools.GetGameVersion(), DialogueManager.DatabaseManager.DefaultDatabase.version);
        }

        private void OnResetClicked()
        {
            // The first popup offers two choices, story data or all data. Each opens its own
            // confirmation popup, so nothing is deleted until a second Yes.
            this.Publish(new ShowModalPopupCommand()
            {
                Header = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_Header),
                Description = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_Description),
                YesDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_Button_StoryData),
                Yes2Description = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_Button_AllData),
                NoDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_No),
                YesCallback = OnResetPopupStoryDataClicked,
                Yes2Callback = OnResetPopupAllDataClicked,
                NoCallback = null
            });
        }

        private void OnResetPopupStoryDataClicked()
        {
            // Story
            this.Publish(new ShowModalPopupCommand()
            {
                Header = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_StoryData_Header),
                Description = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_StoryData_Description),
                YesDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_Button_Delete),
                NoDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_No),
                YesCallback = OnStoryDataResetPopupYesClicked,
                NoCallback = null
            });
        }

        private void OnResetPopupAllDataClicked()
        {
            // All
            this.Publish(new ShowModalPopupCommand()
            {
                Header = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_AllData_Header),
                Description = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_AllData_Description),
                YesDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Reset_Button_Delete),
                NoDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_No),
                YesCallback = OnAllDataResetPopupYesClicked,
                NoCallback = null
            });
        }
        private void OnStoryDataResetPopupYesClicked()
        {
            // Sends SavePersistentData = true, unlike the all-data path, which sends a separate
            // ResetAllDataCommand. The play button sprite is then refreshed because the save check
            // may now give a different answer.
            this.Publish(new ResetGameDataCommand() { SavePersistentData = true });
            SetupPlayGameButtonTitle();
        }
        private void OnAllDataResetPopupYesClicked()
        {
            Debug.Log("[MenuScreen - OnPopupResetYesClicked]");

            this.Publish(new ResetAllDataCommand());

            SetupPlayGameButtonTitle();
            // After an all-data reset the reset button is disabled directly instead of re-running
            // SetupResetBtn.
            _btnReset.interactable = false;
        }

        /// <summary>
        /// Public and not bound in Bind, so it is called from outside this view; Yes quits the
        /// application and No has no callback.
        /// </summary>
        public void OnQuitPopupClicked()
        {
            this.Publish(new ShowModalPopupCommand()
            {
                Header = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Quit_Header),
                Description = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_QuitInMainMenu_Description),
                YesDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Yes),
                NoDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_No),
                YesCallback = Application.Quit,
                NoCallback = null
            });
        }
    }
}
