// Jobs 1.1-1.11 (boot, intro, consents, main menu, scene transitions, loading, level start, chapter change,
// ending, game status) and the rules they rest on.
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.UI;
using Welravia;
using Xunit;
using static Flow;
using static Scenes;

public class SceneFlowTests
{
    [Fact] // 1.1
    public void KernelWiresControllersAndSingletonViewModels()
    {
        Boot();
        Assert.Same(uFrameKernel.Container.Resolve<EventManagerViewModel>("EventManager"), GM.EventManager);
        Assert.Same(GM, global::Boot.Kernel.GetComponentInChildren<GameDataService>().gameManager);
        GM.CharacterCollection.Add(new GameObject("Npc"));
        Pub(new LevelSceneSetupEvent { State = LevelSceneSetupEventState.SetupStart });
        Assert.Empty(GM.CharacterCollection);
    }

    [Theory] // 1.2: an upgrade keeps the old version and asks for a rating again; a first start or a newer record keeps no previous one and the rating
    [InlineData("1.0.0", "1.0.0", false)]
    [InlineData("", "", true)]
    [InlineData("9.0.0", "", true)]
    public void StartupRecordsTheRunningVersion(string recorded, string prev, bool rated)
    {
        Boot(seed: () => PlayerPrefs.SetString("GDE_ModifiedData", "{\"User\":{\"version\":\"" + recorded + "\",\"didRateApp\":true}}"));
        var info = new GameDataEditor.GDEUser_InfoData(GameDataEditor.GDEItemKeys.User_Info_User);
        Assert.Equal(MMTools.GetGameVersion(), info.version);
        Assert.Equal(prev, info.prevVersion);
        Assert.Equal(rated, info.didRateApp);
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact] // 1.3
    public void IntroLoadsTheDataThenOpensTheMainMenu()
    {
        Boot(seed: () => WriteSave("Variable[\"Chapter\"]=3;"));
        var moves = Catch<SceneTransitionCommand>();
        Assert.NotNull(ToMainMenu());
        Assert.Equal(3, DialogueLua.GetVariable("Chapter").AsInt);
        Assert.Equal(("IntroScene", "MainMenuScene", LoadingType.BlackScreen), (moves[0].UnloadSceneName, moves[0].LoadSceneName, moves[0].LoadingType));
        Assert.Equal(GameStatus.MainMenu, GM.GameStatus);
        Assert.False(SceneManagerHas("IntroScene"));
    }

    static bool SceneManagerHas(string name) => UnityEngine.SceneManagement.SceneManager.GetSceneByName(name).IsValid();

    [Theory] // 1.3: the GDPR popup is asked in English only
    [InlineData("en", typeof(GDPRPopupView))]
    [InlineData("kr", typeof(WarningPopupView))]
    public void IntroAsksForTheConsentsStillMissing(string language, Type popup)
    {
        Boot(false, () =>
        {
            PlayerPrefs.SetInt("Key_PolicyAgreement", 1);
            PlayerPrefs.SetString("GDE_ModifiedData", "{\"User\":{\"Language\":\"" + language + "\"}}");
        });
        global::Boot.Run(() => Shown() != null, 200);
        Assert.IsType(popup, Shown());
    }

    static BaseUIView Shown() => UnityEngine.Object.FindObjectsOfType<BaseUIView>().FirstOrDefault(v => v.uiContainer != null && v.uiContainer.activeSelf);

    [Fact] // 1.4
    public void ConsentPopupsRecordEachAgreementAndOpenTheNext()
    {
        Boot(false);
        global::Boot.Run(() => Shown() is PolicyPopupView, 200);
        var box = Shown().uiContainer.transform;
        var confirm = box.Find("ButtonConfirm").GetComponent<Button>();
        box.Find("TermsOfServices/ScrollView/Agree/Toggle").GetComponent<Toggle>().isOn = true;
        Assert.False(confirm.interactable);
        box.Find("PrivacyPolicy/ScrollView/Agree/Toggle").GetComponent<Toggle>().isOn = true;
        Click(confirm);
        Assert.True(ObscuredPrefs.GetBool("Key_PolicyAgreement"));
        UnityHost.RunFrames(2);
        Click(Shown().uiContainer.transform.Find("ButtonAgree"));
        Assert.True(ObscuredPrefs.GetBool("Key_GDPRAgreement"));
        UnityHost.RunFrames(2);
        Click(Shown().uiContainer.transform.Find("Button"));
        Assert.True(ObscuredPrefs.GetBool("Key_TriggerWarningAgreement"));
        UnityHost.RunFrames(2);
        Assert.IsType<WelraViaGuidePopupView>(Shown());
    }

    [Fact] // 1.4: refusing the GDPR terms keeps them refused and asks again
    public void RefusingGdprAsksAgain()
    {
        Boot(false, () => PlayerPrefs.SetInt("Key_PolicyAgreement", 1));
        global::Boot.Run(() => Shown() is GDPRPopupView, 200);
        Click(Shown().uiContainer.transform.Find("ButtonDisagree"));
        UnityHost.RunFrames(2);
        Assert.Null(Shown());
        Assert.False(ObscuredPrefs.GetBool("Key_GDPRAgreement", true));
        UnityHost.RunSeconds(0.6f);
        Assert.IsType<GDPRPopupView>(Shown());
    }

    [Fact] // 1.5
    public void MainMenuShowsTheTitleThenTheMenuOnTap()
    {
        Boot();
        var box = ToMainMenu(false).uiContainer.transform;
        var menu = box.Find("PnlMenu").gameObject;
        Assert.False(menu.activeSelf);
        Assert.Equal($"v{MMTools.GetGameVersion()}({DialogueManager.DatabaseManager.DefaultDatabase.version})", box.Find("Background/TextVersion").GetComponent<TMPro.TextMeshProUGUI>().text);
        Click(box.Find("Background/BtnTapToStart"));
        Assert.False(box.Find("Background/BtnTapToStart").gameObject.activeSelf);
        UnityHost.RunSeconds(1.1f);
        Assert.True(menu.activeSelf);
    }

    [Theory] // 1.5: Play starts a new game without a save and continues the saved scene with one
    [InlineData(false, "Level_Study", "NewGame")]
    [InlineData(true, "Level_Street", "ContinueGame")]
    public void PlayStartsOrContinuesByTheSave(bool saved, string scene, string title)
    {
        Boot(seed: () => { if (saved) WriteSave("Variable[\"LastSavedSceneName\"]=\"Level_Street\";"); });
        var box = ToMainMenu().uiContainer.transform;
        var moves = Catch<SceneTransitionCommand>();
        var play = box.Find("PnlMenu/PnlStickMenu/BtnPlayGame");
        Assert.Equal($"Sprite_UI_Main_Menu_Title_{title}_en", play.GetComponent<Image>().sprite.name);
        Click(play);
        Assert.Equal(("MainMenuScene", scene, LoadingType.Hint), (moves[0].UnloadSceneName, moves[0].LoadSceneName, moves[0].LoadingType));
        Assert.Equal("MainMenuScene", ((LevelSceneSettings)moves[0].SceneSettings).prevSceneName);
    }

    [Fact] // 1.6
    public void TransitionFadesUnloadsAndPassesThroughTheLoadingScene()
    {
        Boot();
        StartNewGame();
        var ends = Catch<LevelEndReadyEvent>();
        var fades = Catch<CameraFilterCommand>();
        var loads = Catch<LoadSceneCommand>();
        Pub(new SceneTransitionCommand
        {
            UnloadSceneName = "Level_Study", LoadSceneName = "Level_Street", IsFadeOut = true, LoadingType = LoadingType.BlackScreen,
            SceneSettings = new LevelSceneSettings { prevSceneName = "Level_Study" },
        });
        Assert.Equal(GameStatus.LevelLoading, GM.GameStatus);
        Assert.Equal(LevelEndReadyEventState.Start, ends.Single().State);
        Assert.Equal(Color.black, fades.Single().Color);
        UnityHost.RunSeconds(1.9f);
        Assert.Equal(Color.black, Camera.main.GetComponent<CameraFilter>().FilterColor); // the fade reached the main camera's filter
        Assert.Single(ends);
        Assert.True(global::Boot.Run(() => Var("CurSceneName") == "Level_Street", 300));
        Assert.Equal(LevelEndReadyEventState.End, ends[1].State);
        var settings = (LoadingSceneSettings)loads.First(l => l.SceneName == "LoadingScene").Settings;
        Assert.Equal(("Level_Study", "Level_Street"), (settings.prevSceneName, settings.nextSceneName));
        Assert.False(SceneManagerHas("Level_Study"));
    }

    [Theory] // 1.6: the kind of move, from the two scene names and the levels' groups
    [InlineData("Level_Study", "Level_Study", "", "LevelToLevel")]
    [InlineData("Level_Study", "Level_Street", "", "WorldToWorld")]
    [InlineData("Level_Study", "Level_Street", "TheBattleField", "LevelToLevel")]
    [InlineData("MainMenuScene", "Level_Study", "", "MenuToGame")]
    [InlineData("Level_Study", "MainMenuScene", "", "GameToMenu")]
    [InlineData("IntroScene", "MainMenuScene", "", "None")]
    [InlineData("Chapter_1", "Level_Study", "", "None")]
    public void TransitionTypeFollowsTheSceneNames(string from, string to, string streetGroup, string type)
    {
        Boot();
        if (streetGroup != "") DialogueLua.SetLocationField("Street", "LevelGroup", streetGroup);
        Pub(new SceneTransitionCommand { UnloadSceneName = from, LoadSceneName = to });
        Assert.Contains("sceneTransitionType : " + type, Logs);
    }

    [Fact] // 1.6: a request without both scene names is refused before anything moves
    public void TransitionWithoutASceneNameIsRefused()
    {
        Boot();
        var unloads = Catch<UnloadSceneCommand>();
        Pub(new SceneTransitionCommand { UnloadSceneName = "IntroScene", LoadSceneName = "" });
        UnityHost.RunFrames(3);
        Assert.Empty(unloads);
        Assert.True(SceneManagerHas("IntroScene"));
    }

    [Fact] // 1.7
    public void LoadingScreenShowsAHintWhileTheLevelLoads()
    {
        Boot();
        Gde("Game_LoadingMessage", "Loading_Hint_1", "luaCondition", "Variable[\"Chapter\"] == 2", "LoadingMessage", "Local_Ads");
        Gde("Game_LoadingMessage", "Loading_Hint_2", "luaCondition", "Variable[\"Chapter\"] == 1", "LoadingMessage", "Local_Backup");
        var ends = Catch<LoadingEndEvent>();
        TMPro.TextMeshProUGUI hint = null;
        float start = 0, end = 0;
        uFrameKernel.EventAggregator.GetEvent<LoadingStartEvent>().Subscribe(_ =>
        {
            start = Time.realtimeSinceStartup;
            hint = UnityEngine.Object.FindObjectOfType<LoadingSceneRootView>().transform.Find("PnlMessageLoading/Hint/TextHint").GetComponent<TMPro.TextMeshProUGUI>();
        });
        uFrameKernel.EventAggregator.GetEvent<LoadingEndEvent>().Subscribe(_ => end = Time.realtimeSinceStartup);
        StartNewGame();
        Assert.Equal(ResourceManager.GetLocalizedText("Local_Backup"), hint.text);
        Assert.Equal("Level_Study", ends.Last().NextLevel);
        Assert.InRange(end - start, 2.5f, 2.7f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingScene>());
    }

    [Fact] // 1.8
    public void LevelStartSetsTheLevelVariablesSpawnsThePlayerAndGoesNormal()
    {
        Boot();
        var starts = Catch<LevelStartReadyEvent>();
        StartNewGame();
        Assert.Equal(("MainMenuScene", "Study", "UttersonsMansion", "London"),
            (Var("PrevSceneName"), Var("CurLevelName"), Var("CurLevelGroupName"), Var("CurWorldGroupName")));
        Assert.Equal("Characters", MMTools.Player.transform.parent.name);
        Assert.Equal(new[] { LevelStartReadyEventState.Start, LevelStartReadyEventState.End }, starts.Select(s => s.State));
        Assert.True(starts[1].IsFirstLevelSincePlay);
        Assert.Equal(GameStatus.Normal, GM.GameStatus);
    }

    static void ChapterChanged(string condition)
    {
        Boot();
        DialogueLua.SetVariable("IsChapterChanged", true);
        Gde("Game_ChapterDirection", "ChapterDirection_2", "ChapterNum", "Local_Ads", "ChapterName", "Local_Backup", "condition", condition);
    }

    [Fact] // 1.9
    public void ChapterChangePlaysTheJournalThenTheTitleCard()
    {
        ChapterChanged("Variable[\"Chapter\"] == 1");
        var loads = Catch<LoadSceneCommand>();
        var awards = Catch<UnlockWelraviaAchievementCommand>();
        var ends = Catch<ChapterDirectionEndEvent>();
        var conversations = Catch<ConversationEvent>();
        StartNewGame();
        Assert.Equal(new[] { "ExperimentJournalScene", "ChapterScene" }, loads.Select(l => l.SceneName).SkipWhile(n => n != "ExperimentJournalScene"));
        Assert.Equal("Quest/StrangeMan", DialogueManager.LastConversationStarted);
        Assert.Contains(conversations, c => c.State == ConversationEventState.End);
        Assert.Equal(QuestState.Success, QuestLog.GetQuestState("Quest_101"));
        Assert.Equal("ChapterDirection_2", ((ChapterSceneSettings)loads.Single(l => l.SceneName == "ChapterScene").Settings).gdeChapterDirectionKey);
        Assert.Single(ends);
        Assert.Equal("ChapterTwo", awards.Single().AchievementName);
        Assert.False(DialogueLua.GetVariable("IsChapterChanged").AsBool);
        Assert.Equal(GameStatus.Normal, GM.GameStatus);
    }

    [Fact] // 1.9: with no experiment journal due, the title card follows at once
    public void ChapterChangeWithoutAJournalGoesToTheTitleCard()
    {
        ChapterChanged("true");
        QuestLog.SetQuestState("Quest_101", QuestState.Success);
        var loads = Catch<LoadSceneCommand>();
        var conversations = Catch<ConversationEvent>();
        Pub(new LoadingEndEvent { NextLevel = "Level_Study" });
        Assert.True(global::Boot.Run(() => loads.Count > 1, 100));
        Assert.Equal("ChapterScene", loads[1].SceneName);
        Assert.Empty(conversations);
    }

    [Fact] // 1.9: skipping the title card ends it at once, with no award
    public void SkippingTheTitleCardEndsIt()
    {
        ChapterChanged("true");
        var awards = Catch<UnlockWelraviaAchievementCommand>();
        var ends = Catch<ChapterDirectionEndEvent>();
        Pub(new LoadSceneCommand { SceneName = "ChapterScene", Settings = new ChapterSceneSettings { gdeChapterDirectionKey = "ChapterDirection_2" } });
        UnityHost.RunFrames(5);
        Click(UnityEngine.Object.FindObjectOfType<ChapterSceneRootView>().transform.Find("PnlChapterUI/BtnSkip"));
        Assert.Single(ends);
        Assert.False(DialogueLua.GetVariable("IsChapterChanged").AsBool);
        UnityHost.RunFrames(5);
        Assert.Empty(awards);
    }

    [Fact] // 1.9: a chapter change that no title card matches starts the level as usual
    public void ChapterChangeWithoutATitleCardStartsTheLevel()
    {
        ChapterChanged("false");
        var loads = Catch<LoadSceneCommand>();
        Pub(new LoadingEndEvent { NextLevel = "Level_Study" });
        Assert.Empty(loads);
        Assert.Contains("---- StartLevelScene ----", Logs);
    }

    [Fact] // 1.10
    public void EndingResetsTheStoryAndReturnsToTheMainMenu()
    {
        Boot();
        StartNewGame();
        DialogueLua.SetQuestField("Quest_1", "IsCompletedAtLeastOnce", true);
        QuestLog.SetQuestState("Quest_1", QuestState.Success);
        SceneManagementService.SceneContent = s => s != "EndingScene" ? global::Boot.SceneRoot(s) : View<EndingView>(
            "CenterTitle:C CenterTitle/SubTitle/Text:T CenterTitle/MainTitle/Text:T ImageBackground:I CreditScrollPanel:S BtnClose:B", null, false).gameObject;
        Pub(new LoadSceneCommand { SceneName = "EndingScene" });
        UnityHost.RunFrames(5);
        var moves = Catch<SceneTransitionCommand>();
        var statuses = Catch<GameStatusChangedEvent>();
        Pub(new FinishEndingDirectionCommand());
        Assert.Equal(GameStatus.GameToMainMenu, statuses[0].Status);
        Assert.False(global::Boot.GameUICanvas.GetComponent<Canvas>().enabled);
        Assert.Equal(("EndingScene", "MainMenuScene"), (moves[0].UnloadSceneName, moves[0].LoadSceneName));
        Assert.Equal(QuestState.Unassigned, QuestLog.GetQuestState("Quest_1"));
        Assert.True(DialogueLua.GetQuestField("Quest_1", "IsCompletedAtLeastOnce").AsBool);
        Assert.Contains("Item[\"Quest_1\"].IsCompletedAtLeastOnce=\"True\"", File.ReadAllText(SaveFile));
        Assert.True(global::Boot.Run(() => GM.GameStatus == GameStatus.MainMenu, 300));
        Assert.True(global::Boot.GameUICanvas.GetComponent<Canvas>().enabled);
    }

    [Fact] // 1.11
    public void NormalStatusRunsTheActionsWaitingForIt()
    {
        Boot();
        var ran = "";
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Event });
        Pub(new AddActionToNormalStatusActionCommand { NormalStatusActionInfo = new NormalStatusActionInfo { NormalStatusActionType = NormalStatusActionType.RateApp, Action = () => ran += "a" } });
        Pub(new AddActionToNormalStatusActionCommand { NormalStatusActionInfo = new NormalStatusActionInfo { NormalStatusActionType = NormalStatusActionType.IllustOpen, Action = () => ran += "b" } });
        Pub(new AddActionToNormalStatusActionCommand { NormalStatusActionInfo = new NormalStatusActionInfo { NormalStatusActionType = NormalStatusActionType.RateApp, Action = () => ran += "c" } });
        Assert.Equal("", ran);
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Normal });
        Assert.Equal("b", ran);
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Normal });
        Assert.Equal("bc", ran);
    }

    [Fact] // 1.11: closing popups returns to the status each one opened over
    public void ClosingNestedPopupsReturnsStatusStepByStep()
    {
        Boot();
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Normal });
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Popup });
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Popup });
        Pub(new GameStatusChangeToPrevStatusCommand());
        Assert.Equal(GameStatus.Popup, GM.GameStatus);
        Pub(new GameStatusChangeToPrevStatusCommand());
        Assert.Equal(GameStatus.Normal, GM.GameStatus);
        Pub(new GameStatusChangeToPrevStatusCommand());
        Assert.Equal(GameStatus.Normal, GM.GameStatus);
    }
}
