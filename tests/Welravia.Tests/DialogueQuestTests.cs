// Tests of dialogue and quest progress (jobs 3.1–3.8 of the inventory) and the rules they rest on.
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Welravia;
using Xunit;
using static FieldScenes;
using static Scenes;

public class DialogueQuestTests
{
    class Trigger : IConversationTrigger { public ConversationInfo ConversationInfo { get; set; } }

    /// <summary>What a trigger box gets for its list of conversations (FindValidConversationCommand).</summary>
    static ConversationInfo Find(string list)
    {
        var t = new Trigger();
        Pub(new FindValidConversationCommand { AvailableConversationList = list, Sender = t });
        return t.ConversationInfo;
    }

    /// <summary>Starts the valid event of a conversation as a tapped trigger icon does, without the quest popup, and plays it to its end.</summary>
    static EventInfo Play(string conversation)
    {
        var info = (EventInfo)Find(conversation);
        Pub(new StartEventCommand { EventInfo = info, NoPopup = true });
        Assert.True(UnityHost.RunUntil(() => !DialogueManager.IsConversationActive, 300));
        UnityHost.RunFrames(2);
        return info;
    }

    [Fact] // 3.1
    public void ATriggerGetsTheFirstQuestEntryWhoseConditionHolds()
    {
        Boot();
        var info = (EventInfo)Find("Quest/Stranger,GossipTouch/Enfield");
        Assert.Equal("Quest_1_1", info.QuestInfo.FullName);
        Assert.Equal(1, info.StartDialogueEntryID);
    }

    [Fact] // 3.2
    public void StartingAFirstStepAsksWithTheQuestPopupThenRunsTheConversation()
    {
        Boot();
        var popups = Catch<ShowQuestPopupUICommand>();
        Pub(new StartEventCommand { EventInfo = (EventInfo)Find("Quest/Stranger") });
        Assert.False(DialogueManager.IsConversationActive);
        popups.Single().OkCallback();
        Assert.Equal(GameStatus.Event, GM.GameStatus);
        Assert.Equal(QuestState.Active, QuestLog.GetQuestEntryState("Quest_1", 1));
        Assert.True(DialogueManager.IsConversationActive);
        Assert.Equal("Quest/Stranger", DialogueManager.LastConversationStarted);
    }

    [Fact] // 3.3
    public void AnEventConversationsEndIsReportedInOrderAndTheGameReturnsToNormal()
    {
        Boot();
        var states = Catch<ConversationEvent>();
        var ready = Catch<InGameStartReadyEvent>();
        Play("Quest/Letter");
        Assert.Equal(new[] { ConversationEventState.Start, ConversationEventState.PreEnd, ConversationEventState.End, ConversationEventState.PostEnd },
            states.Select(s => s.State));
        Assert.All(states, s => Assert.Equal(EventType.Quest, s.EventType));
        Assert.Equal(new[] { InGameStartReadyEventState.Start, InGameStartReadyEventState.End }, ready.Select(r => r.State));
        Assert.Equal(GameStatus.Normal, GM.GameStatus);
    }

    [Fact] // 3.4
    public void PlayingEachStepOfAQuestCompletesItAndKeepsItsSavedName()
    {
        Boot();
        var achievements = Catch<UnlockWelraviaAchievementCommand>();
        Play("Quest/Stranger");
        var quests = GM.EventManager.QuestManager;
        Assert.Equal(QuestState.Active, QuestLog.GetQuestState("Quest_1"));
        Assert.Equal(0, quests.CurQuestInfo.EntryNum);
        Assert.Equal("Quest_1_1", DialogueLua.GetVariable("LastSavedQuestFullName").AsString);
        Play("Quest/Stranger");
        Assert.Equal(QuestState.Success, QuestLog.GetQuestState("Quest_1"));
        Assert.Null(quests.CurQuestInfo);
        Assert.Equal("Quest_1_2", DialogueLua.GetVariable("LastSavedQuestFullName").AsString);
        Assert.True(DialogueLua.GetQuestField("Quest_1", "IsCompletedAtLeastOnce").AsBool);
        Assert.Equal("BeginningOfStory", achievements.Single().AchievementName);
    }

    [Fact] // 3.5
    public void PlayingADirectionCompletesItAndRemembersIt()
    {
        Boot();
        Play("Direction/Enfield");
        Assert.Equal(QuestState.Success, QuestLog.GetQuestState("Direction_1"));
        Assert.True(DialogueLua.GetQuestField("Direction_1", "IsCompletedAtLeastOnce").AsBool);
        Assert.Equal("Direction_1", DialogueLua.GetVariable("LastSavedDirectionMainName").AsString);
        Assert.Null(GM.EventManager.DirectionManager.CurDirectionInfo);
    }

    [Fact] // 3.6
    public void TheJournalPagesNamedForAStepAreUnlockedWhenItEnds()
    {
        Boot();
        DialogueLua.SetQuestField("Quest_2", "Entry_1_Journal", "QuestJournalItemInfo_Letter,CharacterJournalItem_Utterson");
        var quest = Catch<UnlockQuestJournalItemInfoCommand>();
        var character = Catch<UnlockCharacterJournalItemInfoCommand>();
        Play("Quest/Letter");
        Assert.Equal("QuestJournalItemInfo_Letter", quest.Single().ItemInfoGDEKey);
        Assert.Equal("CharacterJournalItem_Utterson", character.Single().ItemGDEKey);
    }

    [Fact] // 3.7
    public void DialogueLuaCallsTheGamesFunctions()
    {
        Boot();
        Lua.Run("SetChapter(3); SetEventDone(\"Quest_2\"); SetCharacterUnlocked(\"Jekyll\", true)");
        Assert.Equal(3, DialogueLua.GetVariable("Chapter").AsInt);
        Assert.True(DialogueLua.GetVariable("IsChapterChanged").AsBool);
        Assert.True(Lua.IsTrue("IsChapter(3) and IsEventDone(\"Quest_2\") and not IsEventActive(\"Quest_2\")"));
        Assert.True(DialogueLua.GetActorField("Jekyll", "IsUnlocked").AsBool);
    }

    [Fact] // 3.8
    public void ASideStoryDetourLeavesTheMainStoryAndComesBackToItsSceneDateAndPlace()
    {
        Boot();
        DialogueLua.SetVariable("CurSceneName", "Level_Street");
        DialogueLua.SetVariable("CurQuestDate", "10/26/1885");
        var states = Catch<IAPQuestEventEvent>();
        var moves = Catch<SceneTransitionCommand>();
        Pub(new PlayIAPQuestEventCommand { IAPQuestEventMainName = "Quest_2" });
        Assert.Equal(("Level_Street", "Level_Study"), (moves[0].UnloadSceneName, moves[0].LoadSceneName));
        Assert.Equal(IAPQuestEventState.Start, states.Single().State);
        Assert.True(JHTools.IsOnIAPQuestEvent());

        DialogueLua.SetVariable("CurSceneName", "Level_Study");
        DialogueLua.SetVariable("CurQuestDate", "10/27/1885");
        Pub(new ReturnToMainStoryCommand());
        Assert.Equal(("Level_Study", "Level_Street"), (moves[1].UnloadSceneName, moves[1].LoadSceneName));
        Assert.Equal(Player.GetComponent<IsoObject>().Position, ((LevelSceneSettings)moves[1].SceneSettings).playerPos);
        Assert.Equal(IAPQuestEventState.End, states[1].State);
        Assert.Equal("10/26/1885", DialogueLua.GetVariable("CurQuestDate").AsString);
        Assert.False(JHTools.IsOnIAPQuestEvent());
    }

    // ---- rules: quest and event progress ----

    static void QuestUnderWay(string type, int steps = 2)
    {
        DialogueLua.SetQuestField("Quest_1", "Entry_Count", steps);
        DialogueLua.SetQuestField("Quest_1", "EventProgressType", type);
        GM.EventManager.QuestManager.ExecuteSetupQuest(new EventDetailInfo("Quest_1_1"));
    }

    [Theory] // CheckPrecedingEvent, for the last of three steps
    [InlineData("Linear", QuestState.Success, QuestState.Active, false)]             // every earlier step must be done
    [InlineData("Parallel", QuestState.Success, QuestState.Success, true)]           // the others, in any order, all done
    [InlineData("ConditionalParallel", QuestState.Active, QuestState.Success, true)] // only the essential step (2) done
    [InlineData("Optional", QuestState.Active, QuestState.Unassigned, true)]         // at any time
    public void TheLastStepOfAQuestUnderWayOpensAsItsProgressTypeSays(string type, QuestState first, QuestState second, bool opens)
    {
        Boot();
        QuestUnderWay(type, 3);
        QuestLog.SetQuestEntryState("Quest_1", 1, first);
        QuestLog.SetQuestEntryState("Quest_1", 2, second);
        Assert.Equal(opens, Lua.IsTrue("CheckEventCondition(\"Quest_1_3\")"));
    }

    [Theory] // CheckEventCondition
    [InlineData("Quest_2_1", "none", true)]       // the first step of an untouched quest (its trigger stone)
    [InlineData("Quest_1_2", "none", false)]      // a later step while no quest is under way
    [InlineData("Quest_1_1", "done", false)]      // the first step of a finished quest
    [InlineData("Quest_2_1", "under way", false)] // another quest while one is under way
    [InlineData("Quest_1_1", "under way", false)] // a step of the quest under way that has already run
    public void AStepIsOfferedOnlyWhenTheQuestsStateAllowsIt(string step, string quest1, bool offered)
    {
        Boot();
        if (quest1 == "done") QuestLog.SetQuestState("Quest_1", QuestState.Success);
        if (quest1 == "under way") QuestUnderWay("Linear");
        Assert.Equal(offered, Lua.IsTrue($"CheckEventCondition(\"{step}\")"));
    }

    [Theory] // EventDetailInfo.IsCompleted, for a quest of two steps
    [InlineData("Linear", QuestState.Success, QuestState.Active, false)]             // needs every step
    [InlineData("ConditionalParallel", QuestState.Active, QuestState.Success, true)] // needs only the last
    [InlineData("Loop", QuestState.Success, QuestState.Success, false)]              // never completes
    public void AQuestIsCompleteAsItsProgressTypeSays(string type, QuestState first, QuestState second, bool complete)
    {
        Boot();
        DialogueLua.SetQuestField("Quest_1", "EventProgressType", type);
        var quest = new EventDetailInfo("Quest_1");
        QuestLog.SetQuestEntryState("Quest_1", 1, first);
        QuestLog.SetQuestEntryState("Quest_1", 2, second);
        Assert.Equal(complete, quest.IsCompleted());
    }

    [Fact]
    public void AStepsStateSetsTheQuestsOwn()
    {
        Boot();
        var quest = new EventDetailInfo("Quest_1_1");
        QuestLog.SetQuestEntryState("Quest_1", 2, QuestState.Success);
        Assert.Equal(0, quest.GetCompletedEntryCount()); // later steps count only once the first has started
        QuestLog.SetQuestEntryState("Quest_1", 2, QuestState.Unassigned);
        quest.SetEventEntryState(1, QuestState.Active);
        Assert.Equal(QuestState.Active, quest.GetEventState());
        quest.SetEventEntryState(1, QuestState.Unassigned);
        Assert.Equal(QuestState.Unassigned, quest.GetEventState());
        quest.SetEventEntryState(1, QuestState.Success);
        quest.SetEventEntryState(2, QuestState.Success);
        Assert.Equal(QuestState.Success, quest.GetEventState());
    }

    [Fact]
    public void ACancelledFirstStepTakesTheQuestBackToUntouched()
    {
        Boot();
        Pub(new StartEventCommand { EventInfo = (EventInfo)Find("Quest/Letter"), NoPopup = true });
        DialogueLua.SetVariable("IsConversationCanceled", true);
        Assert.True(UnityHost.RunUntil(() => !DialogueManager.IsConversationActive, 300));
        UnityHost.RunFrames(2);
        Assert.Equal(QuestState.Unassigned, QuestLog.GetQuestState("Quest_2"));
        Assert.Equal(QuestState.Unassigned, QuestLog.GetQuestEntryState("Quest_2", 1));
        Assert.Null(GM.EventManager.QuestManager.CurQuestInfo);
        Assert.Equal("", DialogueLua.GetVariable("LastSavedQuestFullName").AsString);
    }

    [Fact]
    public void APaidDirectionStartsOnlyOnceItsCrownsArePaid()
    {
        Boot();
        DialogueLua.SetQuestField("Direction_1", "IsIAPEvent", true);
        Gde("Game_NonConsumableIAPProduct", "NC_IAP_Direction_1", "purchaseCost", 30);
        var offers = Catch<ShowModalPopupCommand>();
        var shop = Catch<ShowPredefinedPopupCommand>();
        var info = (EventInfo)Find("Direction/Enfield");
        Pub(new StartEventCommand { EventInfo = info });
        offers.Single().YesCallback();
        Assert.Equal(PredefinedPopupType.NoEnoughGoToIAPShop, shop.Single().PredefinedPopupType);
        Assert.False(DialogueManager.IsConversationActive);

        EncryptedStorage.IncreaseCurrency(50);
        Pub(new StartEventCommand { EventInfo = info });
        offers.Last().YesCallback();
        Assert.True(DialogueManager.IsConversationActive);
        Assert.True(EncryptedStorage.Instance.IsPurchased("NC_IAP_Direction_1"));
        Assert.True(EncryptedStorage.Instance.IsCurrencyPayble(20) && !EncryptedStorage.Instance.IsCurrencyPayble(21));
    }

    [Fact]
    public void AStartWithoutAnEventIsIgnored()
    {
        Boot();
        Pub(new StartEventCommand());
        Assert.Equal(GameStatus.Normal, GM.GameStatus);
        Assert.False(DialogueManager.IsConversationActive);
    }
}
