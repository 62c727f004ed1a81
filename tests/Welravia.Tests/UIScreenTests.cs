// Tests of the UI screens (jobs 4.1–4.24 of the inventory) and the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using UnityEngine.UI;
using UnityEngine;
using Welravia;
using Xunit;
using static UIScenes;
using static Scenes;

public class UIScreenTests
{
    const string Hud = "GroupGameHUD/GroupLeftSideUI/{ButtonMap/ImageNotice,ButtonJournal/ImageNotice,ButtonStoryReview,ButtonTeatime} " +
        "GroupGameHUD/GroupRightSideUI/{ButtonPromotion/{TextName,TextTimeRemaining},ButtonPause/TextName,ButtonAchievement/ImageNotice,ButtonIllust}";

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

    const string Pause = "PnlBackground/{ImageTitle/TextTitle,BtnClose/Text,GroupButton/{BtnSaveGame,BtnTutorial,BtnToMenu,BtnQuitGame}/Text}";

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

    [Fact] // 4.15
    public void CurrencyShowsTheCrownsAndOpensTheShop()
    {
        Boot();
        var ui = View<CurrencyUIView>("ButtonCurrencyUI/TextCurrency");
        var shop = Catch<OpenIAPShopCommand>();
        Pub(new ShowCurrencyUICommand());
        EncryptedStorage.IncreaseCurrency(120);
        Assert.Equal("120", Txt(ui, "ButtonCurrencyUI/TextCurrency"));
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
        Assert.Equal("Saved", Txt(ui, "PnlSystemMessage/TextMessage"));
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

    [Fact] // 4.9
    public void StoryReviewShowsTheClearedStoneOfTheLastQuest()
    {
        Boot();
        DialogueManager.MasterDatabase.conversations.AddRange(DialogueDatabase.FromJson("{\"conversations\":[{\"id\":90,\"Title\":\"Quest/Review\",\"entries\":[" +
            "{\"id\":0,\"Title\":\"START\",\"links\":[1]},{\"id\":1,\"Title\":\"Quest_1_1\",\"links\":[2]}," +
            "{\"id\":2,\"Actor\":999,\"Dialogue Text\":\"Fog.\",\"links\":[3]},{\"id\":3,\"Actor\":7,\"Dialogue Text\":\"Hello.\"}]}]}").conversations);
        Gde("Game_StoryReviewData", "StoryReview_1", "chapter", 1, "questMainName", "Quest_1");
        Gde("Game_ChapterDirection", "ChapterDirection_1", "ChapterName", "Local_Ads");
        QuestLog.SetQuestState("Quest_1", QuestState.Active);
        QuestLog.SetQuestEntryState("Quest_1", 1, QuestState.Success);
        DialogueLua.SetVariable("LastSavedQuestMainName", "Quest_1");
        var ui = View<StoryReviewUIView>("ToggleGroupCategory:Q ToggleGroupCategory/Toggle{0,1} PanelContents/PanelList/PanelTitle/TextTitle " +
            "PanelContents/ToggleGroupChapter:Q PanelContents/ToggleGroupChapter/Toggle{0,1} PanelContents/PanelList/ScrollViewElementList:R " +
            "PanelContents/PanelList/ScrollViewElementList/Viewport/Content:Q PanelContents/PanelList/ScrollViewElementList/Viewport/Content/Toggle{0,1}/TextName " +
            "PanelContents/PanelDialogue/ScrollViewDialogue:R PanelContents/PanelDialogue/ScrollViewDialogue/Viewport/Content/TextDialogue " +
            "PanelContents/PanelDialogue/PageIndicator/{ButtonLeft,ButtonRight,TextPageIndex}");
        Pub(new OpenStoryReviewUICommand());
        Assert.Equal("<color=black>Fog.</color>\n\n<color=#420000FF>Stranger</color>\n<color=black>Hello.</color>\n",
            Txt(ui, "PanelContents/PanelDialogue/ScrollViewDialogue/Viewport/Content/TextDialogue").Replace("\r", ""));
        Assert.Equal("1/1", Txt(ui, "PanelContents/PanelDialogue/PageIndicator/TextPageIndex"));
        Assert.Equal("The Strange Man", Txt(ui, "PanelContents/PanelList/ScrollViewElementList/Viewport/Content/Toggle0/TextName"));
    }

    const string Shop = "PanelBackground/PanelTimeline/ScrollViewTimeline/Viewport/Contents/Quest_2/";

    [Fact] // 4.12 and the refusal of a secret story the crowns don't cover
    public void TimelineSellsASecretStoryForCrownsThenPlaysIt()
    {
        List<PlayIAPQuestEventCommand> played = null;
        Boot(() => played = Catch<PlayIAPQuestEventCommand>());
        var modal = Modal();
        DialogueLua.SetQuestField("Quest_2", "IsIAPEvent", true);
        Gde("Game_NonConsumableIAPProduct", "NC_IAP_Quest_2", "purchaseCost", 200);
        var ui = View<TimelineUIView>("PanelBackground/PanelTimeline/ScrollViewTimeline:R " + Shop +
            "{Icon/ButtonIcon/{ImageSymbol,Lock/{ImageCoin,ImageChain,ImagePlay,ImageQuestion}},QuestDate:I,QuestDate/TextQuestDate,QuestTitle/TextQuestTitle,Price/TextPrice}");
        var refused = Catch<ShowPredefinedPopupCommand>();
        Pub(new OpenTimelineUICommand());
        Pub(new LoadGameDataEvent { State = LoadGameDataEventState.Completed });
        Assert.Equal("200", Txt(ui, Shop + "Price/TextPrice"));
        Click(At<Button>(ui, Shop + "Icon/ButtonIcon"));
        Yes(modal);
        Assert.Equal(PredefinedPopupType.NoEnoughGoToIAPShop, Assert.Single(refused).PredefinedPopupType);
        EncryptedStorage.IncreaseCurrency(250);
        Click(At<Button>(ui, Shop + "Icon/ButtonIcon"));
        Yes(modal);
        Assert.False(At(ui, Shop + "Icon/ButtonIcon/Lock/ImageCoin").activeSelf);
        Assert.Equal("50", Crowns);
        Pub(new UnlockIAPQuestEventCommand { QuestMainName = "Quest_2" });
        Click(At<Button>(ui, Shop + "Icon/ButtonIcon"));
        Yes(modal);
        Assert.Equal("Quest_2", Assert.Single(played).IAPQuestEventMainName);
    }

    [Fact] // 4.10 and the refusal of an illustration the crowns don't cover
    public void GalleryBuysALockedIllustrationWithCrowns()
    {
        Boot();
        var modal = Modal();
        Gde("Game_IllustData", "Illust_1", "illustID", "Illust_1", "acquisitionType", "Gold", "openConditionEventMainName", "Quest_1");
        Gde("Game_NonConsumableIAPProduct", "NC_IAP_Illust_1", "purchaseCost", 300);
        QuestLog.SetQuestState("Quest_1", QuestState.Success);
        var ui = View<IllustGalleryUIView>("IllustList/Frame{1..4}:I IllustList/Frame{1..4}/{TextQuestName,ImageThumbnail/{ImageLock,ButtonShopLock/PnlCost/TextCost}} " +
            "~IllustPopup/{CloseButton:B,ImagePanel} Buttons/{BtnLeft,BtnRight,BtnClose} PageCircle/ImagePageCircle{1..5}", before: v => v.gameObject.AddComponent<Canvas>());
        var refused = Catch<ShowPredefinedPopupCommand>();
        var achieved = Catch<UnlockWelraviaAchievementCommand>();
        Pub(new OpenIllustGalleryUICommand());
        var shop = At<Button>(ui, "IllustList/Frame1/ImageThumbnail/ButtonShopLock");
        Assert.Equal("300", Txt(ui, "IllustList/Frame1/ImageThumbnail/ButtonShopLock/PnlCost/TextCost"));
        Click(shop);
        Yes(modal);
        Assert.Single(refused);
        EncryptedStorage.IncreaseCurrency(300);
        Click(shop);
        Yes(modal);
        Assert.True(new GDEGame_IllustDataData("Illust_1").isUnlocked);
        Assert.False(shop.gameObject.activeSelf);
        Assert.Equal(("0", "AwesomeIllust"), (Crowns, Assert.Single(achieved).AchievementName));
    }

    [Fact] // 4.11: unlocking every achievement unlocks the achievement illustration
    public void AchievementsUnlockOnceShowTheirBadgeAndUnlockTheIllustWhenAllAre()
    {
        Boot();
        foreach (var (name, order) in new[] { ("A", 0), ("B", 1) })
            Gde("User_AchievementItem", "Achievement_" + name, "name", name, "order", order, "achievementType", "Normal", "localizedTitleKey", "Local_Ads",
                "popupContents", new List<object> { "Local_Ads" });
        var ui = View<AchievementUIView>("Buttons/Button{1..25}/{Title:T,Trophy:I,ImageNotice} ButtonShowAll ButtonHideCompletion/ImageNotice ButtonCloseAchievement " +
            "ImageHeader/TextHeader PnlPopup/PnlBoard/{ButtonClosePopup,TextAchievementTitle:T,Contents/TextDescription} PnlPopup/PnlBoard/Contents/Button{1..5}/{TextTitle,ImageDeco}");
        var messages = Catch<EnqueueGameMessageCommand>();
        var illust = Catch<UnlockIllustCommand>();
        At(ui, "Buttons/Button1/ImageNotice").SetActive(false);
        Pub(new UnlockWelraviaAchievementCommand { AchievementName = "A" });
        Pub(new UnlockWelraviaAchievementCommand { AchievementName = "A" });
        Assert.Single(messages);
        Assert.True(At(ui, "Buttons/Button1/ImageNotice").activeSelf);
        Assert.True(new GDEUser_AchievementItemData("Achievement_A").isUnlocked);
        Assert.Empty(illust);
        Pub(new UnlockWelraviaAchievementCommand { AchievementName = "B" });
        Assert.Equal("Illust_3", Assert.Single(illust).IllustID);
        Assert.True(DialogueLua.GetVariable("AllAchievementUnlocked").AsBool);
        ui.ShowPopup(0);
        Assert.False(At(ui, "Buttons/Button1/ImageNotice").activeSelf);
        Assert.True(new GDEUser_AchievementItemData("Achievement_A").isVerified);
    }

    [Fact] // 4.13: travel to another district; picking the one the player is in only closes the map
    public void MapTravelsToTheGateOfAnotherDistrict()
    {
        Boot();
        var ui = View<MapUIView>("Pieces/UttersonsMansion/{BtnMapPiece/TextName,ImagePlayerIcon,ImagePoint}", before: v =>
        {
            var piece = At(v, "Pieces/UttersonsMansion").AddComponent<MapPieceView>();
            piece._LevelGroup = LevelGroup.UttersonsMansion;
            Set(piece, "_SelectMapPieceButton", At<Button>(v, "Pieces/UttersonsMansion/BtnMapPiece"));
            Set(v, "_MapPieceCollectionParent", At(v, "Pieces").transform);
            Set(v, "_MapPieceCollectionViewFirst", true);
        });
        var moves = Catch<SceneTransitionCommand>();
        var closes = Catch<CloseMapUICommand>();
        var button = At<Button>(ui, "Pieces/UttersonsMansion/BtnMapPiece");
        DialogueLua.SetVariable("CurLevelName", "Study");
        Pub(new ShowMapUICommand());
        Assert.True(At(ui, "Pieces/UttersonsMansion/ImagePlayerIcon").activeSelf);
        Click(button);
        Assert.Empty(moves);
        Assert.Single(closes);
        DialogueLua.SetVariable("CurLevelName", "Street");
        Pub(new ShowMapUICommand());
        Assert.False(At(ui, "Pieces/UttersonsMansion/ImagePlayerIcon").activeSelf);
        Click(button);
        var move = Assert.Single(moves);
        Assert.Equal(("Level_Street", "Level_Study", LoadingType.Hint), (move.UnloadSceneName, move.LoadSceneName, move.LoadingType));
    }

    [Fact] // 4.14: the quest label and the next hint follow the load; the first tea time is free and shows the hint
    public void FirstTeaTimeIsFreeAndShowsTheNextHint()
    {
        Boot();
        var modal = Modal();
        QuestLog.SetQuestState("Quest_1", QuestState.Active);
        QuestLog.SetQuestEntryState("Quest_1", 1, QuestState.Success);
        DialogueLua.SetVariable("LastSavedQuestFullName", "Quest_1_1");
        var hint = View<HintUIView>("HintBoard:U HintBoard/ImageBackground/TextHint HintBoard/ButtonToggleHint");
        var label = View<QuestLogUIView>("TextQuestName");
        var tea = View<TeatimeHUDView>("", "Container:B");
        Pub(new LoadGameDataEvent { State = LoadGameDataEventState.Completed });
        Assert.Equal("The Strange Man", Txt(label, "TextQuestName"));
        Assert.Equal("Follow him into the street.", Txt(hint, "HintBoard/ImageBackground/TextHint"));
        Assert.False(At(hint, "HintBoard").activeSelf);
        Click(tea.uiContainer.transform);
        Yes(modal);
        Assert.True(At(hint, "HintBoard").activeSelf);
        Assert.False(tea.uiContainer.GetComponent<Button>().interactable);
        Assert.True(new GDEGame_SaveDataData(GDEItemKeys.Game_SaveData_SaveData).isUsingTeatime && ObscuredPrefs.GetBool("Key_FreeHintUsed"));
    }

    [Fact] // 4.17: queued toasts show once the game is back to normal
    public void GameMessageToastShowsWhenTheGameIsNormal()
    {
        Boot();
        var ui = View<GameMessageUIView>("GameMessageUI/Piece{1..3}:C GameMessageUI/Piece{1..3}/TextMessage {Level,Time}MessageUI/{Level,Time}MessageContainer:C " +
            "LevelMessageUI/LevelMessageContainer/TextLevelMessage TimeMessageUI/TimeMessageContainer/TextTimeMessage", before: v =>
        {
            foreach (var piece in At(v, "GameMessageUI").GetComponentsInChildren<CanvasGroup>(true)) piece.gameObject.AddComponent<GameMessagePieceView>();
            Set(v, "_GameMessagePieceCollectionParent", At(v, "GameMessageUI").transform);
            Set(v, "_GameMessagePieceCollectionViewFirst", true);
        });
        Pub(new EnqueueGameMessageCommand { MessageInfo = new GameMessageInfo { MessageType = GameMessageType.Achievement, Message = "Bravo" } });
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Normal });
        UnityHost.RunFrames(5);
        Assert.Contains(At(ui, "GameMessageUI").GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text.StartsWith("<color=#6BB5DA>'Bravo'</color>"));
    }

    [Fact] // 4.18
    public void PromotionStartsOnLoadAndItsBadgeCountsDown()
    {
        Boot();
        Record("Promotion_AllInOnePackage")["condition"] = "true";
        Record("Promotion_AllInOnePackage")["periodMinute"] = 60;
        var hud = View<PromotionHUDView>("TextTimeRemaining", "Container:B");
        var opened = Catch<OpenPromotionPopupUICommand>();
        Pub(new LoadGameDataEvent { State = LoadGameDataEventState.Completed });
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Normal }); // back to normal, the offer pops up once
        Assert.True(hud.uiContainer.activeSelf);
        Assert.StartsWith("0:59:", Txt(hud, "TextTimeRemaining"));
        Assert.True(ObscuredPrefs.HasKey("Promotion_AllInOnePackage_StartDate"));
        Assert.Single(opened);
        Click(hud.uiContainer.transform);
        Assert.Equal(2, opened.Count(o => o.PromotionGDEData.Key == "Promotion_AllInOnePackage"));
    }

    [Fact] // 4.18: a promotion whose period has passed times out
    public void PromotionPastItsPeriodTimesOut()
    {
        Boot();
        Record("Promotion_AllInOnePackage")["condition"] = "true";
        Record("Promotion_AllInOnePackage")["periodMinute"] = 60;
        ObscuredPrefs.SetString("Promotion_AllInOnePackage_StartDate", DateTime.Now.AddMinutes(-61).ToString());
        var hud = View<PromotionHUDView>("TextTimeRemaining", "Container:B");
        var events = Catch<PromotionEvent>();
        Pub(new LoadGameDataEvent { State = LoadGameDataEventState.Completed });
        UnityHost.RunFrames(2);
        Assert.Contains(events, e => e.PromotionEventState == PromotionEventState.TimeOut);
        Assert.False(hud.BaseUI.IsActive);
        Assert.Equal(TimeSpan.Zero, EncryptedStorage.Instance.GetPromotionTimeRemainingTimespan());
    }

    const string CrownPopup = "PanelBackground/TimeRemaining/TextTimeRemaining PanelBackground/ReceiveButton:B PanelBackground/ReceiveButton/{Text:T,ImageDisable} PanelBackground/CloseButton:B";

    static GDEGame_CrownEventData Crown(double startedMinutesAgo, bool achieved)
    {
        Gde("Game_CrownEvent", "CrownEvent_1", "rewardCrown", 50, "periodMinute", 60, "didAchieveGoal", achieved,
            "crownEventStartDate", DateTime.Now.AddMinutes(-startedMinutesAgo).ToString());
        return new GDEGame_CrownEventData("CrownEvent_1");
    }

    [Fact] // 4.19
    public void CrownEventRewardIsClaimedOnce()
    {
        Boot();
        var hud = View<CrownEventHUDView>("TextTimeRemaining", "Container:B");
        var popup = View<CrownEventPopupUIView>(CrownPopup);
        Pub(new ShowCrownEventHUDCommand { CrownEventGDEData = Crown(10, true) });
        Click(hud.uiContainer.transform);
        Assert.True(popup.uiContainer.activeSelf);
        var receive = At<Button>(popup, "PanelBackground/ReceiveButton");
        Click(receive);
        Click(receive);
        Assert.Equal("50", Crowns);
        Assert.True(new GDEGame_CrownEventData("CrownEvent_1").didGetReward);
        Assert.False(hud.uiContainer.activeSelf);
    }

    [Fact] // 4.19: past its period the event times out; an unmet goal gives nothing
    public void CrownEventPastItsPeriodTimesOutAndAnUnmetGoalPaysNothing()
    {
        Boot();
        var hud = View<CrownEventHUDView>("TextTimeRemaining", "Container:B");
        var popup = View<CrownEventPopupUIView>(CrownPopup);
        var events = Catch<CrownEventEvent>();
        Pub(new OpenCrownEventPopupUICommand { CrownEventGDEData = Crown(30, false) });
        Click(At<Button>(popup, "PanelBackground/ReceiveButton"));
        Assert.Equal("0", Crowns);
        Pub(new ShowCrownEventHUDCommand { CrownEventGDEData = Crown(61, false) });
        UnityHost.RunFrames(2);
        Assert.Contains(events, e => e.CrownEventState == CrownEventState.TimeOut);
        Assert.False(hud.BaseUI.IsActive);
    }

    [Fact] // 4.20
    public void SocialChannelPaysItsRewardOnce()
    {
        Boot();
        Record("NR_Reward_FacebookLike")["rewardCrown"] = 30;
        var ui = View<SNSRewardUIView>("Button{Community,Facebook,Youtube,Twitter,Instagram}/ImageReward");
        var logs = Logs;
        Pub(new ShowSNSRewardCommand());
        Click(At<Button>(ui, "ButtonFacebook"));
        Click(At<Button>(ui, "ButtonFacebook"));
        Assert.Equal("30", Crowns);
        Assert.False(At(ui, "ButtonFacebook/ImageReward").activeSelf);
        Assert.Equal(2, logs.Count(l => l == "OpenURL: https://www.facebook.com/examplegameen/"));
    }

    [Fact] // 4.21
    public void SharingCapturesTheScreenAndSharesIt()
    {
        Boot();
        var ui = View<SharingUIView>("", "Container:B");
        Assert.False(ui.uiContainer.activeSelf);
        Pub(new SetSharingOnCommand { isSharingOn = true });
        Click(ui.uiContainer.transform);
        UnityHost.RunFrames(1);
        var file = Assert.Single(Assert.Single(NativeShare.Shared).Files);
        Assert.True(File.Exists(file));
    }

    [Fact] // 4.22: a backup needs the internet (the machine has none); a restore brings back the purchases kept in the cloud
    public void CloudRestoresThePurchasesAndRefusesABackupOffline()
    {
        Boot();
        var modal = Modal();
        var ui = View<CloudServiceUIView>("PnlPopupUI/TextDesc PnlPopupUI/BtnGroup/{BtnConnect,BtnBackup,BtnRestore,BtnClose}");
        var loads = Catch<LoadAllDataCommand>();
        var cloud = VoxelBusters.NativePlugins.NPBinding.CloudServices;
        Pub(new OpenCloudServiceUICommand());
        UnityHost.RunFrames(2);
        Click(At<Button>(ui, "PnlPopupUI/BtnGroup/BtnBackup"));
        Yes(modal);
        UnityHost.RunFrames(3);
        Assert.Null(cloud.GetString("Key_SaveTime"));
        cloud.SetString("Key_PurchasedProduct", "NC_IAP_Quest_2"); // as another device's backup left them, without GDE data
        Click(At<Button>(ui, "PnlPopupUI/BtnGroup/BtnRestore"));
        Yes(modal);
        UnityHost.RunFrames(2);
        Assert.True(EncryptedStorage.IsNCIAPProductPurchased("NC_IAP_Quest_2"));
        Assert.Single(loads);
    }

    const string Q = "UIContainer/CanvasJournal/CanvasQuest", L = "UIContainer/CanvasJournal/CanvasLondon", C = "UIContainer/CanvasJournal/CanvasCharacter";

    /// <summary>The journal: the hub and its quest, London and character pages on one object, each page with its own container.</summary>
    static JournalUIView Journal()
    {
        var go = new GameObject("JournalUI", typeof(RectTransform));
        go.SetActive(false);
        foreach (var p in Paths("UIContainer/CanvasToggle/ToggleGroup/Toggle{Character,Quest,London}/{ImageNotice,TextTitle} UIContainer/ButtonCloseJournal " +
            "UIContainer/PnlQuestInfoPopup/{QuestInfoTitle/TextTitle,ImageQuestInfo,Description/TextDescription,ButtonCloseQuestInfoPopup} " +
            Q + "/{QuestHeader/{QuestTitle/TextQuestTitle,ButtonLeft,ButtonRight},Board/QuestCount{1..5}/PnlQuestInfo{1..5}:BI,Envelope/ButtonEnvelope:BI,Envelope/ButtonPaper/TextContent,ButtonGoToTimeline,TextPage} " +
            Q + "/Board/QuestCount{1..5}/PnlQuestInfo{1..5}/{TextInfoTitle,ImageQuestInfo,ImageNotice} " +
            L + "/{TextHeader,UpperCategory:Q,UpperCategory/ToggleCategory{1..4},ItemList/Button{1..4}:BI,ItemList/Button{1..4}/{ImageSelected,TextTitle}} " +
            L + "/{ItemList/PageButtons/{TextPageIndex,ButtonLeft,ButtonRight},PnlDescription/ImageFrame/Mask/TextDescription,PnlDescription/ButtonAchievement} " +
            C + "/{PnlPortrait/MaskPortrait/ImagePortrait,PnlPortrait/TextCharacterName,Description/CharacterToggle:Q,Description/PnlDescription/RectMask/TextDescription} " +
            C + "/Description/CharacterToggle/Toggle{Utterson,Hyde,Jekyll,Lanyon}/{ImageNotice,TextName}"))
            Tree(go, p);
        go.AddComponent<QuestJournalUIView>().uiContainer = At(go.transform, Q);
        go.AddComponent<LondonJournalUIView>().uiContainer = At(go.transform, L);
        go.AddComponent<CharacterJournalUIView>().uiContainer = At(go.transform, C);
        var hub = go.AddComponent<JournalUIView>();
        hub.uiContainer = At(go.transform, "UIContainer");
        go.SetActive(true);
        UnityHost.RunFrames(2);
        return hub;
    }

    static void JournalData()
    {
        Gde("User_QuestJournalItemInfo", "QuestJournalItemInfo_Letter", "questName", "Quest_1", "orderNum", 0, "stoneNum", 1, "title", "Letter",
            "localizedTitle", "Local_Ads", "localizedDescription", "Local_Ads");
        Gde("User_LondonJournalItem", "LondonJournalItem_Fog", "name", "Fog", "chapterNumber", 0, "achievementCategory", "", "localizedDescriptionKey", "Local_Ads");
        Gde("User_CharacterJournalItem", "CharacterJournalItem_Hyde_1", "charInfoID", "Hyde1", "descriptionKey", "Local_Ads");
        DialogueLua.SetQuestField("Quest_1", "QuestJournalInfoItemVerifiedList", "false");
        DialogueLua.SetVariable("LastSavedQuestMainName", "Quest_1");
    }

    [Fact] // 4.5: news of the pages show as badges; opening goes to the quest page; the achievement shortcut leaves
    public void JournalHubShowsNewsOpensTheQuestPageAndLeadsToAchievements()
    {
        Boot();
        JournalData();
        var hub = Journal();
        var achievements = Catch<OpenAchievementUICommand>();
        Pub(new UnlockQuestJournalItemInfoCommand { ItemInfoGDEKey = "QuestJournalItemInfo_Letter" });
        Pub(new UnlockCharacterJournalItemInfoCommand { ItemGDEKey = "CharacterJournalItem_Hyde_1" });
        Pub(new OpenJournalUICommand());
        Assert.True(hub.uiContainer.activeSelf && At(hub, "CanvasJournal/CanvasQuest").activeSelf);
        Assert.True(At(hub, "CanvasToggle/ToggleGroup/ToggleCharacter/ImageNotice").activeSelf);
        Assert.False(At(hub, "CanvasToggle/ToggleGroup/ToggleQuest/ImageNotice").activeSelf);
        Click(At<Button>(hub, "CanvasJournal/CanvasLondon/PnlDescription/ButtonAchievement"));
        Assert.Single(achievements);
        Assert.False(hub.uiContainer.activeSelf);
    }

    [Fact] // 4.6
    public void QuestJournalUnlocksAStoneInfoAndMarksItReadOnceShown()
    {
        Boot();
        JournalData();
        var quest = Journal().GetComponent<QuestJournalUIView>();
        var messages = Catch<EnqueueGameMessageCommand>();
        Pub(new UnlockQuestJournalItemInfoCommand { ItemInfoGDEKey = "QuestJournalItemInfo_Letter" });
        Assert.Equal(GameMessageType.QuestJournal, Assert.Single(messages).MessageInfo.MessageType);
        Assert.Equal(("The Strange Man", "Ads", "1/1"), (Txt(quest, "QuestHeader/QuestTitle/TextQuestTitle"),
            Txt(quest, "Board/QuestCount1/PnlQuestInfo1/TextInfoTitle"), Txt(quest, "TextPage")));
        Assert.True(At(quest, "Board/QuestCount1/PnlQuestInfo1/ImageNotice").activeSelf);
        quest.ShowQuestPopup(0);
        Assert.False(At(quest, "Board/QuestCount1/PnlQuestInfo1/ImageNotice").activeSelf);
        Assert.Equal("True", DialogueLua.GetQuestField("Quest_1", "QuestJournalInfoItemVerifiedList").AsString, true);
    }

    [Fact] // 4.7
    public void LondonJournalUnlocksAnItemAndShowsIt()
    {
        Boot();
        JournalData();
        var london = Journal().GetComponent<LondonJournalUIView>();
        var achievements = Catch<UnlockWelraviaAchievementCommand>();
        Pub(new UnlockLondonJournalItemCommand { ItemGDEKey = "LondonJournalItem_Fog" });
        Assert.True(new GDEUser_LondonJournalItemData("LondonJournalItem_Fog").isUnlocked);
        Assert.Equal("AboutLondon", Assert.Single(achievements).AchievementName);
        Assert.Equal("Ads", Txt(london, "PnlDescription/ImageFrame/Mask/TextDescription"));
    }

    [Fact] // 4.8: a profile entry unlocks once and opens its character
    public void CharacterJournalUnlocksAProfileOnce()
    {
        Boot();
        JournalData();
        var character = Journal().GetComponent<CharacterJournalUIView>();
        var notices = Catch<ShowJournalUINewNoticeCommand>();
        DialogueLua.SetActorField("Hyde", "CharInfoID", ",Hyde12"); // a later profile entry, unlocked first
        Pub(new UnlockCharacterJournalItemInfoCommand { ItemGDEKey = "CharacterJournalItem_Hyde_1" });
        Pub(new UnlockCharacterJournalItemInfoCommand { ItemGDEKey = "CharacterJournalItem_Hyde_1" });
        Assert.Single(notices);
        Assert.Equal(",Hyde12,Hyde1", DialogueLua.GetActorField("Hyde", "CharInfoID").AsString);
        var hyde = At<Toggle>(character, "Description/CharacterToggle/ToggleHyde");
        Assert.True(hyde.gameObject.activeSelf && hyde.interactable);
        hyde.isOn = true;
        Assert.Equal("\nAds\n", Txt(character, "Description/PnlDescription/RectMask/TextDescription"));
        Assert.True(DialogueLua.GetActorField("Hyde", "IsVerified").AsBool);
    }
}
