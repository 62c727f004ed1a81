// Jobs 6.1-6.3 (save, load and reset of game data) and the rules they rest on.
using System;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Welravia;
using Xunit;
using static Flow;
using static Scenes;

public class SaveLoadTests
{
    const string Played = "Variable[\"LastSavedQuestFullName\"]=\"Quest_1_1\"; Item[\"Quest_1\"].State=\"active\"; " +
        "Item[\"Quest_1\"].Entry_1_State=\"success\"; Item[\"Quest_1\"].IsCompletedAtLeastOnce=\"True\"; Item[\"Quest_2\"].IsEventUnlocked=\"False\";";

    [Fact] // 6.1
    public void SaveAllWritesTheStoryStateWithThePlayersPlace()
    {
        Boot();
        StartNewGame();
        MMTools.Player.IsoObject.Position = new Vector3(2, 3, 0);
        DialogueLua.SetVariable("Chapter", 2);
        DialogueLua.SetQuestField("Quest_1", "IsCompletedAtLeastOnce", true);
        var saves = Catch<SaveAllDataEvent>();
        Pub(new SaveAllDataCommand());
        Assert.Equal(new[] { SaveAllDataEventState.Ready, SaveAllDataEventState.Completed }, saves.Select(s => s.State));
        var text = File.ReadAllText(SaveFile);
        Assert.Contains("Variable[\"Chapter\"]=2;", text);
        Assert.Contains("Variable[\"LastSavedSceneName\"]=\"Level_Study\";", text);
        Assert.Contains("Variable[\"LastSavedPlayerPosition\"]=\"(2.0, 3.0, 0.0)\";", text);
        Assert.Contains("Item[\"Quest_1\"].IsCompletedAtLeastOnce=\"True\";", text);
        Assert.Contains("Location[\"Study\"]={", text);
    }

    [Fact] // 6.1: a save that would write what the file already holds is skipped
    public void UnchangedStateIsNotWrittenAgain()
    {
        Boot();
        Pub(new SaveGameDataCommand());
        File.Delete(SaveFile);
        Pub(new SaveGameDataCommand());
        Assert.False(File.Exists(SaveFile));
        DialogueLua.SetVariable("Chapter", 2);
        Pub(new SaveGameDataCommand());
        Assert.Contains("Variable[\"Chapter\"]=2;", File.ReadAllText(SaveFile));
    }

    [Fact] // 6.1: quitting during play saves, keeping the player's place of the last save
    public void QuittingDuringPlaySaves()
    {
        Boot();
        StartNewGame();
        File.Delete(SaveFile);
        MMTools.Player.IsoObject.Position = new Vector3(5, 5, 0);
        DialogueLua.SetVariable("Chapter", 2);
        Application.Quit();
        UnityHost.Frame();
        var text = File.ReadAllText(SaveFile);
        Assert.Contains("Variable[\"Chapter\"]=2;", text);
        Assert.DoesNotContain("(5.0, 5.0, 0.0)", text);
    }

    [Theory] // 6.1: a level start autosaves, except during an event or a paid side story
    [InlineData(GameStatus.Normal, "", true)]
    [InlineData(GameStatus.Event, "", false)]
    [InlineData(GameStatus.Normal, "Quest_2", false)]
    public void LevelStartAutosavesOutsideEventsAndSideStories(GameStatus status, string sideStory, bool saved)
    {
        Boot();
        StartNewGame();
        File.Delete(SaveFile);
        DialogueLua.SetVariable("Chapter", 2);
        DialogueLua.SetVariable("CurIAPQuestEventMainName", sideStory);
        Pub(new GameStatusChangeCommand { NextStatus = status });
        Pub(new LevelStartReadyEvent { State = LevelStartReadyEventState.End, LevelScene = UnityEngine.Object.FindObjectOfType<LevelScene>() });
        Assert.Equal(saved, File.Exists(SaveFile));
    }

    [Fact] // 6.2
    public void LoadAppliesTheSaveAndResumesTheLastQuest()
    {
        Boot(seed: () => WriteSave(Played));
        Assert.Equal(QuestState.Active, QuestLog.GetQuestState("Quest_1"));
        Assert.True(DialogueLua.GetQuestField("Quest_1", "IsCompletedAtLeastOnce").AsBool);
        Assert.False(DialogueLua.GetQuestField("Quest_2", "IsEventUnlocked").AsBool);
        Assert.Equal("Quest_1", GM.EventManager.QuestManager.CurQuestInfo.MainName);
    }

    [Fact] // 6.2: with no save file the load completes on the story's start
    public void LoadWithoutASaveKeepsTheStart()
    {
        Boot();
        Assert.Contains("File doesn't exist. filepath : /Resources/Data/SaveData.txt", Logs);
        Assert.Null(GM.EventManager.QuestManager.CurQuestInfo);
        Assert.NotEqual("", DialogueLua.GetActorField("Portal_BoltonStreet_JekyllsMansion", "PortalUnlockCondition").AsString);
    }

    [Fact] // 6.2: the portal patch is applied once after every load, over what the save held
    public void PatchRunsOncePerLoad()
    {
        Boot();
        DialogueLua.SetActorField("Portal_BoltonStreet_JekyllsMansion", "PortalUnlockCondition", "false");
        Logs.Clear();
        Pub(new LoadAllDataCommand());
        Assert.Single(Logs, l => l == "PatchTo1004");
        Assert.StartsWith("(IsEventEntryDone(\"Quest_5\",1)", DialogueLua.GetActorField("Portal_BoltonStreet_JekyllsMansion", "PortalUnlockCondition").AsString);
    }

    [Fact] // 6.3
    public void MenuStoryResetStartsOverKeepingWhatWasCompletedOnce()
    {
        Boot(seed: () => WriteSave(Played));
        var box = ToMainMenu().uiContainer.transform;
        var popups = Catch<ShowModalPopupCommand>();
        Click(box.Find("PnlMenu/PnlSideMenu/BtnReset"));
        popups.Last().YesCallback();
        popups.Last().YesCallback();
        Assert.Equal(QuestState.Unassigned, QuestLog.GetQuestState("Quest_1"));
        Assert.True(DialogueLua.GetQuestField("Quest_1", "IsCompletedAtLeastOnce").AsBool);
        Assert.False(DialogueLua.GetQuestField("Quest_2", "IsEventUnlocked").AsBool);
        Assert.Equal("", File.ReadAllText(SaveFile));
        Assert.EndsWith("NewGame_en", box.Find("PnlMenu/PnlStickMenu/BtnPlayGame").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact] // 6.3: resetting all data wipes the kept quest flags and the GDE save record too
    public void AllDataResetWipesEverything()
    {
        Boot(seed: () => WriteSave(Played));
        var record = new GameDataEditor.GDEGame_SaveDataData(GameDataEditor.GDEItemKeys.Game_SaveData_SaveData) { endingCount = 2 };
        var messages = Catch<ShowSystemMessageCommand>();
        Pub(new ResetAllDataCommand());
        Assert.False(DialogueLua.GetQuestField("Quest_1", "IsCompletedAtLeastOnce").AsBool);
        Assert.True(DialogueLua.GetQuestField("Quest_2", "IsEventUnlocked").AsBool);
        Assert.Equal(0, new GameDataEditor.GDEGame_SaveDataData(GameDataEditor.GDEItemKeys.Game_SaveData_SaveData).endingCount);
        Assert.Equal(ResourceManager.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_SystemMessage_AllDataResetDone), messages.Single().Message);
    }
}
