// Tests of the UI screens (jobs 4.1–4.24 of the inventory) and the rules they rest on.
using System.Linq;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using UnityEngine.UI;
using UnityEngine;
using Welravia;
using Xunit;
using static UIScenes;

public class UIScreenTests
{
    const string Hud = "GroupGameHUD/GroupLeftSideUI/ButtonMap/ImageNotice GroupGameHUD/GroupLeftSideUI/ButtonJournal/ImageNotice " +
        "GroupGameHUD/GroupLeftSideUI/ButtonStoryReview GroupGameHUD/GroupLeftSideUI/ButtonTeatime GroupGameHUD/GroupRightSideUI/ButtonPromotion/TextName " +
        "GroupGameHUD/GroupRightSideUI/ButtonPromotion/TextTimeRemaining GroupGameHUD/GroupRightSideUI/ButtonPause/TextName " +
        "GroupGameHUD/GroupRightSideUI/ButtonAchievement/ImageNotice GroupGameHUD/GroupRightSideUI/ButtonIllust " +
        "GroupGameHUD/GroupLeftSideUI/ButtonMap:B GroupGameHUD/GroupLeftSideUI/ButtonJournal:B GroupGameHUD/GroupRightSideUI/ButtonPromotion:B " +
        "GroupGameHUD/GroupRightSideUI/ButtonPause:B GroupGameHUD/GroupRightSideUI/ButtonAchievement:B";

    [Fact] // 4.1
    public void HudShowsTheJournalBadgeOnNormalStatusAndItsButtonOpensTheJournal()
    {
        Boot();
        var hud = View<GameHUDUIView>(Hud);
        var button = hud.uiContainer.transform.Find("GroupGameHUD/GroupLeftSideUI/ButtonJournal");
        var badge = button.Find("ImageNotice").gameObject;
        badge.SetActive(false);
        var opened = Catch<OpenJournalUICommand>();
        Pub(new ShowJournalUINewNoticeCommand());
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Normal });
        Assert.True(hud.uiContainer.activeSelf && badge.activeSelf);
        Click(button);
        Assert.Single(opened);
        Assert.False(badge.activeSelf);
    }

    const string Pause = "PnlBackground/ImageTitle/TextTitle PnlBackground/BtnClose/Text PnlBackground/GroupButton/BtnSaveGame/Text " +
        "PnlBackground/GroupButton/BtnTutorial/Text PnlBackground/GroupButton/BtnToMenu/Text PnlBackground/GroupButton/BtnQuitGame/Text";

    [Fact] // 4.2 and 4.16: the pause stops time; "to menu" asks the modal popup, whose yes runs the caller's callback
    public void PauseStopsTimeAndGoesToTheMenuThroughTheModalPopup()
    {
        Boot();
        var pause = View<PauseUIView>(Pause);
        var modal = Modal();
        Pub(new OpenPauseUICommand());
        UnityHost.RunFrames(2);
        Assert.Equal(0f, Time.timeScale);
        var moves = Catch<SceneTransitionCommand>();
        Click(At<Button>(pause, "PnlBackground/GroupButton/BtnToMenu"));
        Assert.True(modal.uiContainer.activeSelf);
        Assert.Empty(moves);
        Yes(modal);
        Assert.Equal("MainMenuScene", Assert.Single(moves).LoadSceneName);
        Assert.False(pause.uiContainer.activeSelf || modal.uiContainer.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact] // 4.3
    public void OptionsSetTheMixerAndKeepTheVolumes()
    {
        Boot();
        var mixer = new UnityEngine.Audio.AudioMixer();
        var options = View<OptionUIView>("Panel/PnlBackgroundBox/BGM/Slider Panel/PnlBackgroundBox/BGM/Toggle Panel/PnlBackgroundBox/SFX/Slider " +
            "Panel/PnlBackgroundBox/SFX/Toggle Panel/PnlBackgroundBox/Sharing/Toggle Panel/ButtonClose/Button", before: v =>
            {
                v.mixer = mixer;
                foreach (var t in v.GetComponentsInChildren<Toggle>(true)) t.isOn = true;
            });
        var sharing = Catch<SetSharingOnCommand>();
        Pub(new OpenOptionUICommand());
        At<Slider>(options, "Panel/PnlBackgroundBox/SFX/Slider").value = 0.0625f;
        At<Toggle>(options, "Panel/PnlBackgroundBox/BGM/Toggle").isOn = false;
        At<Toggle>(options, "Panel/PnlBackgroundBox/Sharing/Toggle").isOn = false;
        mixer.GetFloat("SFXVolumeParam", out var sfx);
        mixer.GetFloat("BGMVolumeParam", out var bgm);
        Assert.Equal((-40f, -80f), (sfx, bgm));
        Assert.Equal((0.0625f, 0f), (PlayerPrefs.GetFloat("Key_SFXVolume"), PlayerPrefs.GetFloat("Key_BGMVolume")));
        Assert.False(At<Slider>(options, "Panel/PnlBackgroundBox/BGM/Slider").interactable);
        Assert.False(sharing.Last().isSharingOn || CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("Key_CaptureSharingOn", true));
    }

    [Fact] // 4.4
    public void ChoosingALanguageRelocalisesAndKeepsIt()
    {
        Boot();
        var ui = View<BaseLanguageUIView>("PnlBackground/TextTitle PnlBackground/BtnClose PnlBackground/ToggleGroupLanguage/ToggleKorean " +
            "PnlBackground/ToggleGroupLanguage/ToggleEnglish PnlBackground/ToggleGroupLanguage/ToggleJapanese PnlBackground/ToggleGroupLanguage/ToggleGerman " +
            "PnlBackground/ToggleGroupLanguage/ToggleFrench");
        var changed = Catch<LanguageChangedEvent>();
        Pub(new OpenLanguageUICommand());
        At<Toggle>(ui, "PnlBackground/ToggleGroupLanguage/ToggleGerman").isOn = true;
        Assert.Equal("ge", Localization.Language);
        Assert.Equal("ge", Assert.Single(changed).Language);
        Assert.Equal("ge", AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_InfoData>(GDEItemKeys.User_Info_User).Language);
    }

    [Fact] // 4.15 and the refusal of a spend the crowns don't cover
    public void CurrencyShowsTheCrownsAndOpensTheShop()
    {
        Boot();
        var ui = View<CurrencyUIView>("ButtonCurrencyUI/TextCurrency");
        var shop = Catch<OpenIAPShopCommand>();
        Pub(new ShowCurrencyUICommand());
        Welravia.EncryptedStorage.IncreaseCurrency(120);
        Assert.False(Welravia.EncryptedStorage.Instance.DecreaseCurrency(121));
        Assert.Equal("120", At<TMPro.TextMeshProUGUI>(ui, "ButtonCurrencyUI/TextCurrency").text);
        Click(At<Button>(ui, "ButtonCurrencyUI"));
        Assert.Single(shop);
    }

    [Fact] // 4.16: a canned popup leads to the shop
    public void PredefinedShortOfCrownsPopupLeadsToTheShop()
    {
        Boot();
        var modal = Modal();
        var shop = Catch<OpenIAPShopCommand>();
        Pub(new ShowPredefinedPopupCommand { PredefinedPopupType = PredefinedPopupType.ShortageOfCurrency });
        Assert.True(modal.uiContainer.activeSelf && At(modal, "PnlPopupUI/BtnGroup/BtnNo").activeSelf);
        Yes(modal);
        Assert.Single(shop);
        Assert.False(modal.uiContainer.activeSelf);
    }

    [Fact] // 4.17
    public void SystemMessageShowsItsText()
    {
        Boot();
        var ui = View<BaseSystemMessageUIView>("PnlSystemMessage/TextMessage");
        Pub(new ShowSystemMessageCommand { Message = "Saved" });
        Assert.True(ui.uiContainer.activeSelf);
        Assert.Equal("Saved", At<TMPro.TextMeshProUGUI>(ui, "PnlSystemMessage/TextMessage").text);
    }

    [Fact] // 4.23
    public void PauseTutorialButtonAsksForTheInteractionTutorial()
    {
        Boot();
        var pause = View<PauseUIView>(Pause);
        var asked = Catch<OpenTutorialCommand>();
        Pub(new OpenPauseUICommand());
        Click(At<Button>(pause, "PnlBackground/GroupButton/BtnTutorial"));
        Assert.Equal("Interaction", Assert.Single(asked).category);
        Assert.False(pause.uiContainer.activeSelf);
    }

    [Fact] // 4.24: back closes the top popup, except during an event
    public void BackKeyClosesThePauseUnlessAnEventRuns()
    {
        Boot();
        var pause = View<PauseUIView>(Pause);
        Pub(new OpenPauseUICommand());
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Event });
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.RunFrames(2);
        Assert.True(pause.uiContainer.activeSelf);
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Popup });
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.RunFrames(2);
        Assert.False(pause.uiContainer.activeSelf);
    }
}
