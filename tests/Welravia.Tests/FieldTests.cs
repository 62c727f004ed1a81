// Tests of field play (jobs 2.1–2.13 of the inventory) and the rules they rest on.
using System.Linq;
using HedgehogTeam.EasyTouch;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.TextMeshPro;
using PolyNav;
using UnityEngine;
using UnityEngine.UI;
using Welravia;
using Xunit;
using static FieldScenes;
using static Scenes;

public class FieldTests
{
    [Fact] // 2.1
    public void TappingTheGroundWalksThePlayerThere()
    {
        Boot();
        var goal = Camera.main.ScreenToWorldPoint(new Vector3(400, 300, 0));
        EasyTouch.RaiseTap(new Vector2(400, 300));
        Assert.True(UnityHost.RunUntil(() => !Player.GetComponent<PolyNavAgent>().hasPath, 300));
        Assert.True(Vector2.Distance(Player.transform.position, goal) < 0.2f);
    }

    [Theory] // BasePlayerTouchControllerVC.OnTouchUp
    [InlineData("event")] // no control during an event
    [InlineData("near")]  // a tap closer than MinMoveDistance
    public void ATapDoesNotMoveThePlayerWhenItMustNot(string why)
    {
        Boot();
        if (why == "event") Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Event });
        var from = Player.transform.position;
        EasyTouch.RaiseTap(Camera.main.WorldToScreenPoint(from + new Vector3(why == "near" ? 0.3f : -5, 0, 0)));
        UnityHost.RunFrames(2);
        Assert.Equal(from, Player.transform.position);
    }

    [Fact] // 2.2
    public void SwitchingThePlayableCharacterTakesTheNewCharactersRecord()
    {
        Boot();
        Status("Hyde");
        var changes = Catch<PlayerCharacterChangedEvent>();
        Pub(new SetPlayerCharacterTypeCommand { CharacterType = FellowName.Hyde });
        Assert.Equal("Hyde", DialogueLua.GetActorField("Player", "CharacterType").AsString);
        Assert.Equal(("Utterson", "Hyde"), (changes.Single().prevPlayerName, changes.Single().nextPlayerName));
        Assert.Equal(3.5f, Player.GetComponent<PolyNavAgent>().maxSpeed);
    }

    [Fact] // 2.3
    public void ACharacterSpawnsWithItsBodyAndReturnsToThePoolWhenItsStatusEndsIt()
    {
        Boot();
        var npc = Spawn("Stranger");
        Assert.Contains(npc, GM.CharacterCollection);
        Assert.NotNull(npc.transform.Find("Body").GetComponent<CharacterAutoAction>());
        Assert.Equal("Stranger", npc.transform.Find("NameUI/TextName").GetComponent<TMPro.TextMeshProUGUI>().text);
        Lua.Run("SetObjStatus(\"Character\", \"Stranger\", \"Status_0\")");
        UnityHost.RunSeconds(2);
        Assert.DoesNotContain(npc, GM.CharacterCollection);
        Assert.False(npc.activeSelf);
        Assert.Equal("Status_0", DialogueLua.GetActorField("Stranger", "Status").AsString);
        DialogueLua.SetActorField("Stranger", "Status", "Status_1");
        Assert.Same(npc, Spawn("Stranger"));
    }

    [Fact] // 2.4
    public void WalkingUpToAnNpcShowsItsQuestIconAndTappingItStartsTheQuest()
    {
        Boot();
        DialogueLua.SetVariable("Chapter", 2); // no auto gossip in the way
        var npc = Spawn("Stranger");
        var closest = Catch<ClosestTargetInTriggerBoxChangedEvent>();
        var starts = Catch<StartEventCommand>();
        Walk(npc.transform.position + new Vector3(0.5f, 0, 0));
        Assert.True(npc.transform.Find("TriggerIcon").GetComponent<Canvas>().enabled);
        Assert.Same(npc, closest.Last().target);
        Tap(npc);
        Assert.Equal("Quest_1_1", starts.Single().EventInfo.QuestInfo.FullName);
    }

    [Fact] // 2.5
    public void TappingAnItemsIconStartsItsQuest()
    {
        Boot();
        var letter = Item("Letter", 2, 2);
        var starts = Catch<StartEventCommand>();
        Walk(letter.transform.position);
        Assert.True(letter.transform.Find("TriggerIcon").GetComponent<Canvas>().enabled);
        Tap(letter);
        Assert.Equal("Quest_2_1", starts.Single().EventInfo.QuestInfo.FullName);
    }

    [Fact] // 2.6
    public void SteppingOnAnEventTileStartsItsQuest()
    {
        Boot();
        var tile = Place("Tiles", "Letter", 2, 2);
        Trigger(Kid(tile, "TriggerBox", typeof(BoxCollider2D), typeof(BaseEventTileTriggerBoxVC)));
        Live(tile, typeof(BaseEventTileView));
        var starts = Catch<StartEventCommand>();
        Walk(tile.transform.position);
        Assert.Equal("Quest_2_1", starts.Single().EventInfo.QuestInfo.FullName);
    }

    [Fact] // 2.7
    public void AnNpcBarksItsValidAutoGossipWhenThePlayerComesNear()
    {
        Boot();
        var npc = Spawn("Stranger");
        Walk(npc.transform.position);
        Assert.True(npc.transform.Find("BarkUI").GetComponent<TextMeshProBarkUI>().IsPlaying);
        Assert.True(DialogueLua.GetActorField("Stranger", "UsedGossip").AsBool); // Gossip_1's script ran
    }

    [Fact] // EventManagerService.StartGossip
    public void NoGossipIsBarkedOutsideNormalStatus()
    {
        Boot();
        var npc = Spawn("Stranger");
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Event });
        Pub(new StartNPCGossipCommand { conversationTitle = "GossipAuto/Stranger", speaker = npc.transform, barkHistory = new BarkHistory(BarkOrder.Sequential) });
        UnityHost.RunFrames(2);
        Assert.False(npc.transform.Find("BarkUI").GetComponent<TextMeshProBarkUI>().IsPlaying);
    }

    static GameObject Portal()
    {
        var portal = Place("Triggers", "Trigger_Portal_Street", 4, 0);
        portal.AddComponent<SpriteRenderer>();
        Kid(Kid(portal, "NameUI", typeof(RectTransform), typeof(Canvas)), "TextName", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI));
        Trigger(Kid(portal, "TriggerBox", typeof(BoxCollider2D), typeof(BasePortalTriggerBoxVC)));
        return Live(portal, typeof(BasePortalView));
    }

    [Fact] // 2.8
    public void WalkingIntoAnOpenPortalLoadsTheNextLevel()
    {
        Boot();
        var portal = Portal();
        var moves = Catch<SceneTransitionCommand>();
        Walk(portal.transform.position);
        Assert.Equal(("Level_Study", "Level_Street", LoadingType.BlackScreen), (moves.Single().UnloadSceneName, moves.Single().LoadSceneName, moves.Single().LoadingType));
    }

    [Fact] // BasePortalView.OnLevelStartReady, BasePortalTriggerBoxVC.OnTriggerStay2D
    public void APortalWhoseConditionFailsAtLevelStartStaysShut()
    {
        Boot();
        var portal = Portal();
        Pub(new LevelStartReadyEvent { State = LevelStartReadyEventState.Start, LevelScene = Level });
        Assert.False(DialogueLua.GetActorField("Trigger_Portal_Street", "IsUnlocked").AsBool); // Quest_1 not begun
        var moves = Catch<SceneTransitionCommand>();
        Walk(portal.transform.position);
        Assert.Empty(moves);
    }

    [Fact] // 2.9
    public void OnLevelEntryTheFirstSequenceWhoseConditionHoldsPlays()
    {
        Boot();
        Gde("Game_SequenceTrigger", "Seq_Study_1", "luaCondition", "Variable[\"Chapter\"] == 2", "sequence", "PlayEffectSound(Door)");
        Gde("Game_SequenceTrigger", "Seq_All_1", "luaCondition", "true", "sequence", "PlayEffectSound(Bell)");
        Gde("Game_SequenceTrigger", "Seq_Pub_1", "luaCondition", "true", "sequence", "PlayEffectSound(Glass)");
        var trigger = new GameObject("SequenceTrigger").AddComponent<MMSequenceTrigger>();
        trigger.sequenceAction = new MMSequenceTrigger.SequenceAction[0]; // as the scene serializes it
        UnityHost.RunFrames(2);
        var sounds = Catch<PlayEffectSoundCommand>();
        Pub(new LevelSceneSetupEvent { State = LevelSceneSetupEventState.SetupStart });
        Pub(new InGameStartReadyEvent { State = InGameStartReadyEventState.Start });
        UnityHost.RunFrames(2);
        Assert.Equal("Bell", sounds.Single().SoundName);
    }

    [Fact] // 2.10
    public void OnLevelStartTheCameraGetsTheLevelsSkyAndCentersOnThePlayer()
    {
        Boot();
        var sky = Camera.main.GetComponent<Skybox>();
        Pub(new LevelStartReadyEvent { State = LevelStartReadyEventState.Start, LevelScene = Level });
        Assert.EndsWith("UttersonsMansion_Background", sky.material.name);
        Assert.Equal((Vector2)Player.transform.position, (Vector2)Camera.main.transform.position);
    }

    [Fact] // 2.11: on any device the story date is read and kept month first, as the dialogue database writes it
    public void TheTimeBannerShowsTheStoryDateAndPlaceOnLevelStart()
    {
        using var culture = DayFirstCulture();
        Boot();
        DialogueLua.SetVariable("CurLevelName", "Study");
        var go = new GameObject("TimeUI");
        go.SetActive(false);
        var box = Kid(go, "Container");
        Kid(box, "ButtonTimeline", typeof(Image), typeof(Button));
        var date = Kid(box, "TextQuestDate", typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
        var place = Kid(box, "TextLevelName", typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
        go.AddComponent<TimeUIView>().uiContainer = box;
        go.SetActive(true);
        UnityHost.RunFrames(3);
        var changed = Catch<TimeChangedEvent>();
        var banner = Catch<ShowTimeMessageCommand>();
        Pub(new LoadGameDataEvent { State = LoadGameDataEventState.Completed });
        Pub(new LevelStartReadyEvent { State = LevelStartReadyEventState.Start, LevelScene = Level });
        Assert.Single(changed);
        Assert.Contains("1885", date.text);
        Assert.Contains("25", date.text);
        Assert.Equal("Utterson's Study", place.text);
        Assert.EndsWith("Utterson's Study", banner.Single().Message);
        Assert.Equal("10/25/1885", DialogueLua.GetVariable("CurQuestDate").AsString);
    }

    static AudioSource Bgm => Object.FindObjectOfType<GameSoundService>().GetComponents<AudioSource>()[0];

    [Fact] // 2.12
    public void EventMusicIsSetAndPlaysOnTheNextRefresh()
    {
        Boot();
        Pub(new SetMusicCommand { PlayPoint = "Ending", SoundLayer = SoundLayer.Event });
        Assert.Equal("Ending", DialogueLua.GetVariable("LastSavedEventMusicPlayPoint").AsString);
        Pub(new RefreshMusicCommand { FadeOutDuration = 0.1f, FadeInDuration = 0.1f });
        UnityHost.RunSeconds(0.5f);
        Assert.True(Bgm.isPlaying);
        Assert.EndsWith("Ending", Bgm.clip.name);
    }

    [Fact] // GameSoundService.Play, SetMusicCommandHandler
    public void TheHighestLayerWithMusicIsHeardAndAnUnknownPlayPointIsIgnored()
    {
        Boot();
        Pub(new SetMusicCommand { PlayPoint = "NewGame", SoundLayer = SoundLayer.Level });
        Pub(new SetMusicCommand { PlayPoint = "Ending", SoundLayer = SoundLayer.Stone });
        Pub(new SetMusicCommand { PlayPoint = "NoSuchPoint", SoundLayer = SoundLayer.Stone });
        Pub(new RefreshMusicCommand { FadeOutDuration = 0.1f, FadeInDuration = 0.1f });
        UnityHost.RunSeconds(0.5f);
        Assert.EndsWith("Ending", Bgm.clip.name);
        Pub(new ClearMusicCommand { SoundLayer = SoundLayer.Stone });
        Pub(new RefreshMusicCommand { FadeOutDuration = 0.1f, FadeInDuration = 0.1f });
        UnityHost.RunSeconds(0.5f);
        Assert.EndsWith("NewGame", Bgm.clip.name);
    }

    [Fact] // 2.13
    public void AnEffectIsMadeAtItsIsoPlacePlayedOnCommandAndClearedAtLevelEnd()
    {
        Boot();
        Pub(new GenerateFxCommand { FxName = "Smoke", Name = "Smoke1", Position = new Vector3(2, 1, 0), PlayOnAwake = false });
        var fx = GameObject.Find("FxRoot").transform.Find("Smoke1").gameObject;
        Assert.False(fx.activeSelf);
        Assert.Equal(new Vector3(1, 1.5f, 2.99f), fx.transform.position);
        Pub(new ControlFxCommand { ObjectName = "Smoke1", ControlCommand = "play" });
        Assert.True(fx.activeSelf);
        Pub(new LevelEndReadyEvent { State = LevelEndReadyEventState.End });
        UnityHost.RunFrames(1);
        Assert.True(fx == null);
    }
}
