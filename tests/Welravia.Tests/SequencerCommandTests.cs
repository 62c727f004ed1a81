// Tests of the project's Dialogue System sequencer commands (jobs 10.1–10.6 of the inventory), played through
// DialogueManager.PlaySequence as dialogue entries and sequence triggers play them, or in conversations of the database.
using System.Linq;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Welravia;
using Xunit;
using static FieldScenes;
using static Scenes;

public class SequencerCommandTests
{
    /// <summary>Plays the sequence to its end (or for at most the given seconds).</summary>
    static void Play(string sequence, float seconds = 3)
    {
        var sequencer = DialogueManager.PlaySequence(sequence);
        Assert.True(UnityHost.RunUntil(() => !sequencer.IsPlaying, (int)(seconds * 30) + 2));
    }

    /// <summary>Adds a conversation of one line that plays the sequence to the dialogue database.</summary>
    static void Conversation(int id, string title, string sequence) =>
        DialogueManager.MasterDatabase.conversations.AddRange(DialogueDatabase.FromJson("{\"conversations\":[{\"id\":" + id + ",\"Title\":\"" + title +
            "\",\"Actor\":1,\"Conversant\":8,\"entries\":[{\"id\":0,\"Title\":\"START\",\"links\":[1]},{\"id\":1,\"Actor\":999,\"Conversant\":1,\"Sequence\":\"" + sequence + "\"}]}]}").conversations);

    /// <summary>Plays a conversation of one line with the sequence to its end.</summary>
    static void Talk(int id, string sequence)
    {
        Conversation(id, "Direction/Fx" + id, sequence);
        DialogueManager.StartConversation("Direction/Fx" + id);
        Assert.True(UnityHost.RunUntil(() => !DialogueManager.IsConversationActive, 30));
    }

    [Fact] // 10.1
    public void MusicCommandsSetAndClearTheEventLayer()
    {
        Boot();
        Play("SetEventMusic(Ending)");
        Assert.Equal("Ending", DialogueLua.GetVariable("LastSavedEventMusicPlayPoint").AsString);
        Play("ClearEventMusic()");
        Assert.Equal("", DialogueLua.GetVariable("LastSavedEventMusicPlayPoint").AsString);
    }

    [Fact] // 10.2
    public void CameraMoveTakesTheCameraToTheCharacter()
    {
        Boot();
        var npc = Spawn("Stranger", 2, 0);
        Play("CameraMove(Character, Stranger, 0, 0)");
        Assert.Equal((Vector2)npc.transform.position, (Vector2)Camera.main.transform.position);
    }

    [Fact] // 10.3
    public void UiFlashbackTurnsTheUiCamerasBlurAndColourOnBeforeTheSequenceGoesOn()
    {
        Boot();
        var ui = GameObject.FindWithTag("UICamera");
        Play("UICamFlashback(true)");
        Assert.True(ui.GetComponent<CameraFilterPack_Blur_Bloom>().enabled);
        Assert.True(ui.GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB>().enabled);
        Assert.Equal(1f, ui.GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB>().Brightness);
    }

    [Fact] // 10.4
    public void CharacterDirectionTurnsTheCharacterToTheGivenSide()
    {
        Boot();
        var action = Spawn("Stranger").GetComponentInChildren<CharacterAutoAction>();
        Play("CharacterDirection(Stranger, 6)");
        Assert.True(action.flipToRight);
        Assert.Equal(2, action.animIndex);
    }

    [Fact] // SequencerCommandCharacterDirection with a direction out of range
    public void AnUnknownDirectionLeavesTheCharacterAsItWas()
    {
        Boot();
        var action = Spawn("Stranger").GetComponentInChildren<CharacterAutoAction>();
        var (flip, index) = (action.flipToRight, action.animIndex);
        Play("CharacterDirection(Stranger, 9)");
        Assert.Equal((flip, index), (action.flipToRight, action.animIndex));
    }

    [Fact] // 10.5
    public void ChangeTimeDarkensTheScreenShowsTheNewDateAndLightsItAgain()
    {
        using var culture = DayFirstCulture(); // the date parameter is month first on any device
        Boot();
        var next = Catch<SetNextQuestDateCommand>();
        var banner = Catch<StartShowTimeMessageCommand>();
        var filter = Camera.main.GetComponent<CameraFilter>();
        var sequencer = DialogueManager.PlaySequence("ChangeTime(11/01/1885)");
        UnityHost.RunSeconds(1.6f);
        Assert.Equal(Color.black, filter.FilterColor);
        Assert.Single(banner);
        Assert.Equal(new System.DateTime(1885, 11, 1), next.Single().NextQuestDateTime);
        Assert.True(UnityHost.RunUntil(() => !sequencer.IsPlaying, 200));
        Assert.Equal(Color.gray, filter.FilterColor);
    }

    [Fact] // 10.6
    public void TheRateAppPopupWaitsForNormalStatusAndItsYesOpensTheStorePage()
    {
        Boot();
        var popups = Catch<ShowModalPopupCommand>();
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Event });
        Play("ShowRateAppPopup()");
        Assert.Empty(popups);
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Normal });
        popups.Single().YesCallback();
        Assert.True(AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_InfoData>(GDEItemKeys.User_Info_User).didRateApp);
    }

    [Fact] // SequencerCommandShowOperaPromotionUI after an ending
    public void ThePromotionIsNotQueuedOnceAnEndingWasSeen()
    {
        Boot();
        AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_SaveDataData>(GDEItemKeys.Game_SaveData_SaveData).endingCount = 1;
        var queued = Catch<AddActionToNormalStatusActionCommand>();
        Play("ShowOperaPromotionUI()");
        Assert.Empty(queued);
    }

    [Fact] // StartMinigame and ShowPasswordMiniGamePopup in an item's minigame conversation
    public void AMinigameConversationOpensTheLockAndEndsOnlyOnceItIsOpened()
    {
        Boot();
        var ui = MinigameTests.Lock();
        Conversation(90, "Minigame/Lock", "StartMinigame(FindPassword, 1, 0, 0, 0910); ShowPasswordMiniGamePopup(Lock)");
        Pub(new StartMinigameConversationCommand { ConversationInfo = new ConversationInfo("Minigame/Lock") });
        UnityHost.RunFrames(10);
        Assert.True(UIScenes.At(ui, "PnlLockPopup").activeSelf && DialogueManager.IsConversationActive);
        foreach (var b in new[] { "ImageLock/ChangeNumberButtons/2Minus", "ImageLock/ChangeNumberButtons/3Plus", "ButtonCheck" }) Click(UIScenes.At<Button>(ui, "PnlLockPopup/" + b));
        Assert.True(UnityHost.RunUntil(() => !DialogueManager.IsConversationActive, 10));
    }

    [Fact] // GenerateFx and ClearFx in conversations
    public void AnEffectIsMadeAtItsIsoPlaceAndClearedAgain()
    {
        Boot();
        Talk(90, "GenerateFx(Smoke, 2, 1, Smoke1, 0, true)");
        var fx = GameObject.Find("FxRoot/Smoke1");
        Assert.Equal(new Vector3(1, 1.5f, 2.99f), fx.transform.position);
        Talk(91, "ClearFx()");
        Assert.True(fx == null);
    }
}
