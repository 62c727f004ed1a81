// Tests of the minigames (jobs 5.1–5.8 of the inventory) and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using HedgehogTeam.EasyTouch;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.UI;
using Welravia;
using Xunit;
using static UIScenes;
using static Scenes;

public class MinigameTests
{
    /// <summary>Boots with what a level holds for a minigame: the UI camera and the player.</summary>
    static BasePlayerViewModel Start()
    {
        Boot();
        MinigameUIView.CallbackBetweenFade = null;
        FindPasswordMinigameUIView.OnStartButtonClickCallback = null;
        new GameObject("UICamera").AddComponent<Camera>();
        return Player();
    }

    /// <summary>The shared minigame frame (prompt, countdown, timer, goal) with its chase and run-away trees, disabled as in the scene.</summary>
    static MinigameUIView Frame() => View<MinigameUIView>("~Panel:I ~Panel/TextBoundary/Text ~TimerPanel/PnlTimer/Time:XA ~TimerPanel/GoalText:X " +
        "~TimerPanel/PrepareTime/{3,2,1} ~Runaway ~Chasing/Tree{0..3}", before: v =>
        {
            v.transform.Find("Runaway").gameObject.AddComponent<BehaviorTree>().enabled = false;
            for (int i = 0; i < 4; i++)
            {
                var tree = v.transform.Find("Chasing/Tree" + i).gameObject.AddComponent<BehaviorTree>();
                tree.Group = i;
                tree.enabled = false;
            }
        });

    static string TimerText(MinigameUIView ui) => ui.transform.Find("TimerPanel/PnlTimer/Time").GetComponent<Text>().text;

    static Gesture Drag(Component item) => new Gesture { pickedUIElement = item.gameObject, position = Vector2.zero };

    [Fact] // 5.1: prepare counts down and starts; a timer that runs out is a game over that calls the retry
    public void FrameCountsDownThenTimesOutIntoAGameOver()
    {
        Start();
        var ui = Frame();
        bool started = false;
        int retries = 0;
        Pub(new PrepareMinigameCommand { MinigameStartCallback = () => started = true, MinigameOverCallback = () => retries++ });
        UnityHost.RunSeconds(3.1f);
        Assert.True(started);
        var over = Catch<MinigameOverEvent>();
        Pub(new SetMinigameTimerCommand { Time = 2 });
        Assert.Equal("0:02", TimerText(ui));
        UnityHost.RunSeconds(5.5f);
        Assert.Single(over);
        Assert.Equal(1, retries);
    }

    [Fact] // 5.1: reaching the goal count ends the timer as a success
    public void ReachingTheGoalStopsTheTimerWithoutAGameOver()
    {
        Start();
        var ui = Frame();
        var over = Catch<MinigameOverEvent>();
        Pub(new SetMinigameTimerCommand { Time = 3 });
        Pub(new SetMinigameGoalCommand { ControlCommand = MinigameGoalType.SetMaxCount, Value = 2 });
        Assert.Equal("2 번 누르세요 !", ui.transform.Find("TimerPanel/GoalText").GetComponent<Text>().text);
        Pub(new SetMinigameGoalCommand { ControlCommand = MinigameGoalType.GoalCountUp, Value = 1 });
        Assert.True(ui.transform.Find("TimerPanel").gameObject.activeSelf);
        Pub(new SetMinigameGoalCommand { ControlCommand = MinigameGoalType.GoalCountUp, Value = 1 });
        UnityHost.RunSeconds(4);
        Assert.Empty(over);
        Assert.False(ui.transform.Find("TimerPanel").gameObject.activeSelf);
    }

    [Fact] // 5.2: a chase runs its numbered tree until it reports the end; an unknown number runs none
    public void ChaseRunsItsTreeUntilItFinishes()
    {
        Start();
        GlobalVariables.Instance.SetVariable("ChasingManager", new SharedGameObject());
        var ui = Frame();
        var trees = ui.transform.Find("Chasing").GetComponentsInChildren<BehaviorTree>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.Chase, MinigameNumber = 9 });
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.Chase, MinigameNumber = 3 });
        UnityHost.RunFrames(2);
        Assert.Equal(new[] { false, false, true, false }, trees.Select(t => t.enabled));
        Assert.Same(ui.transform.Find("Chasing").gameObject, GlobalVariables.Instance.GetVariable("ChasingManager").GetValue());
        trees[2].SendEvent("FinishChasing");
        Assert.DoesNotContain(trees, t => t.enabled);
    }

    const string Ingredients = "ImageIngredient1,ImageIngredient2,ImageIngredient3,ImageIngredient4,ImageIngredient5";

    static MakeDrugMinigameUIView Drug() => View<MakeDrugMinigameUIView>("StartGuidePopup/{ButtonStart/TextStart,TextGuide} PnlRecipeBoard/PnlRecipe/ImageRecipe{0..4} " +
        "PnlRecipeBoard/PnlCylinderBoard/{ImageIngredient{0..7}:I,Pos{1..8},ImageCylinder:I,ImageCylinder/ImageLiquid}", before: v =>
        {
            v.recipeAnswer = new List<string> { Ingredients };
            foreach (var i in v.GetComponentsInChildren<Image>(true).Where(i => i.name.StartsWith("ImageIngredient"))) i.gameObject.AddComponent<QuickDrag>();
        });

    [Fact] // 5.3: the five ingredients of the recipe, in order, make the drug
    public void DrugIsMadeFromTheRecipeIngredientsInOrder()
    {
        var player = Start();
        var ui = Drug();
        var done = Catch<FinishMinigameCommand>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.MakeDrug, MinigameNumber = 1 });
        Assert.True(player.ForceBlockControl);
        Click(At<Button>(ui, "StartGuidePopup/ButtonStart"));
        foreach (var name in Ingredients.Split(','))
        {
            var item = At<Image>(ui, "PnlRecipeBoard/PnlCylinderBoard/" + name);
            ui.OnDragStart(Drag(item));
            ui.OnDragEnd(Drag(item));
            UnityHost.RunSeconds(1.6f);
        }
        Assert.Single(done);
        Assert.False(player.ForceBlockControl);
    }

    [Fact] // 5.3: an ingredient out of the recipe's order spoils the drug
    public void WrongIngredientIsAGameOver()
    {
        Start();
        var ui = Drug();
        var over = Catch<MinigameOverEvent>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.MakeDrug, MinigameNumber = 1 });
        Click(At<Button>(ui, "StartGuidePopup/ButtonStart"));
        var item = At<Image>(ui, "PnlRecipeBoard/PnlCylinderBoard/ImageIngredient2");
        ui.OnDragStart(Drag(item));
        ui.OnDragEnd(Drag(item));
        UnityHost.RunSeconds(2);
        Assert.Equal("MinigameMessage_51", Assert.Single(over).MinigameMessageKey);
    }

    static PuzzleMinigameUIView Puzzle() => View<PuzzleMinigameUIView>("PnlGuidePopup/{TextGuide,ButtonStart/TextStart} " +
        "GameBoard/{ImageQuestion,ImageAnswer:I,ImageWrong{0..2}:I,Pos{1..4},QuestionSuccessPos,AnswerSuccessPos,CompareImagePos}", "Container:I", v =>
        {
            foreach (var i in v.GetComponentsInChildren<Image>(true).Where(i => i.name.StartsWith("ImageAnswer") || i.name.StartsWith("ImageWrong"))) i.gameObject.AddComponent<QuickDrag>();
        });

    static void Place(PuzzleMinigameUIView ui, string piece)
    {
        var item = At<Image>(ui, "GameBoard/" + piece);
        ui.OnDragStart(Drag(item));
        ui.OnDragEnd(Drag(item));
    }

    [Fact] // 5.4
    public void PuzzleIsSolvedWithTheMatchingPiece()
    {
        var player = Start();
        var ui = Puzzle();
        var done = Catch<FinishMinigameCommand>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.Puzzle, Goal = 2 });
        Click(At<Button>(ui, "PnlGuidePopup/ButtonStart"));
        Place(ui, "ImageAnswer");
        UnityHost.RunSeconds(5.5f);
        Assert.Single(done);
        Assert.False(player.ForceBlockControl || ui.uiContainer.activeSelf);
    }

    [Fact] // 5.4: the tries are counted down; the last wrong piece is a game over
    public void PuzzleWrongPiecesUseUpTheTries()
    {
        Start();
        var ui = Puzzle();
        var over = Catch<MinigameOverEvent>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.Puzzle, Goal = 2 });
        Click(At<Button>(ui, "PnlGuidePopup/ButtonStart"));
        Place(ui, "ImageWrong0");
        UnityHost.RunSeconds(2.6f);
        Assert.Empty(over);
        Assert.All(ui.GetComponentsInChildren<QuickDrag>(true), d => Assert.True(d.enabled));
        Place(ui, "ImageWrong1");
        UnityHost.RunSeconds(2.6f);
        Assert.Equal("MinigameMessage_48", Assert.Single(over).MinigameMessageKey);
    }

    [Fact] // 5.4: once the time is up, a piece dropped on the question no longer counts
    public void PuzzleTakesNoPieceAfterTheTimeIsUp()
    {
        Start();
        var ui = Puzzle();
        var done = Catch<FinishMinigameCommand>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.Puzzle, Goal = 2 });
        Click(At<Button>(ui, "PnlGuidePopup/ButtonStart"));
        Pub(new MinigameTimeupEvent());
        Place(ui, "ImageAnswer");
        UnityHost.RunSeconds(5.5f);
        Assert.Empty(done);
    }

    static ReadLetterMinigameUIView Letter()
    {
        Frame();
        return View<ReadLetterMinigameUIView>("PnlStartPopup/{GuideText:T,ButtonStart} PnlLetter/{LetterImage:I,MemoImage:I,CloseButton:B,PnlGame:C,CursiveLetters:C,FullText:T} " +
            "PnlLetter/CursiveLetters/Word:I PnlLetter/PnlGame/{KeywordBars/Bar_{1..6}:I,Keyword_{1..6}:T,Cursor}", before: v =>
            {
                foreach (var bar in At(v, "PnlLetter/PnlGame/KeywordBars").GetComponentsInChildren<Image>(true)) bar.gameObject.AddComponent<KeywordBarView>();
                var cursor = At(v, "PnlLetter/PnlGame/Cursor").AddComponent<LetterCursorView>();
                Set(cursor, "_speedsPerQuest", new List<string> { "0" });
                Set(cursor, "_linePosition", new List<LinePosition> { new LinePosition { EndXPosition = 325 } });
                foreach (var lines in new[] { "_fifthAndSixthLines", "_seventhAndEighthLines", "_memoLines" }) Set(v, lines, new GameObject[0]);
                Set(v, "_infos", new List<LetterSettingInfo> { new LetterSettingInfo { MinigameNumber = 1, LetterLength = 1, CursiveLetters = new List<GameObject> { At(v, "PnlLetter/CursiveLetters/Word") } } });
                Set(v, "_KeywordBarCollectionParent", At(v, "PnlLetter/PnlGame/KeywordBars").transform);
                Set(v, "_KeywordBarCollectionViewFirst", true);
            });
    }

    [Fact] // 5.5: tapping while the cursor is on the keyword deciphers the letter
    public void LetterIsReadByStoppingTheCursorOnItsKeyword()
    {
        var player = Start();
        var ui = Letter();
        var done = Catch<FinishMinigameCommand>();
        var over = Catch<MinigameOverEvent>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.ReadLetter, MinigameNumber = 1 });
        Click(At<Button>(ui, "PnlStartPopup/ButtonStart"));
        UnityHost.RunSeconds(3.1f);
        var cursor = ui.GetComponentInChildren<LetterCursorView>();
        Assert.True(UnityHost.RunUntil(() => Get<Rect>(cursor, "_cursorRect").Overlaps(Get<Rect>(cursor, "_curKeywordBarRect")), 90));
        var tap = EasyTouch.RaiseTouchDown(Vector2.zero, null, At(ui, "PnlLetter/PnlGame/KeywordBars/Bar_1"));
        UnityHost.RunFrames(1);
        EasyTouch.RaiseTouchUp(tap, Vector2.zero);
        UnityHost.RunSeconds(6);
        Click(At<Button>(ui, "PnlLetter/CloseButton"));
        UnityHost.RunSeconds(1.7f);
        Assert.Empty(over);
        Assert.Single(done);
        Assert.False(player.ForceBlockControl);
    }

    [Fact] // 5.5: letting the cursor pass a keyword fails the letter
    public void LetterFailsWhenTheCursorPassesTheKeyword()
    {
        Start();
        var ui = Letter();
        var over = Catch<MinigameOverEvent>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.ReadLetter, MinigameNumber = 1 });
        Click(At<Button>(ui, "PnlStartPopup/ButtonStart"));
        UnityHost.RunSeconds(6);
        Assert.Equal("MinigameMessage_2", Assert.Single(over).MinigameMessageKey);
    }

    internal static FindPasswordMinigameUIView Lock() => View<FindPasswordMinigameUIView>("PnlStartPopup/{ButtonStart,TextGuide} PnlPasswordHint:B " +
        "PnlPasswordHint/PnlBook/{HintTextLeft,HintTextRight} PnlPasswordHint/{PnlMemo,PnlWoodBoard}/HintText PnlLockPopup/{ButtonCheck,ButtonBack} " +
        "PnlLockPopup/ImageLock/PasswordNumbers/{1..4}:X PnlLockPopup/ImageLock/ChangeNumberButtons/{1..4}{Minus,Plus}:B",
        before: v => { foreach (var t in v.GetComponentsInChildren<Text>(true)) t.text = "0"; });

    static void Press(FindPasswordMinigameUIView ui, string button) => Click(At<Button>(ui, "PnlLockPopup/" + button));

    [Fact] // 5.6: a wrong code is refused; the right one opens the lock and clears the saved puzzle
    public void PasswordLockOpensOnlyWithTheCode()
    {
        Start();
        var ui = Lock();
        var opened = Catch<MinigameSuccessEvent>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.FindPassword, Password = "0910", MinigameNumber = 1 });
        Assert.Equal("0910", PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastMinigameGoal").AsString);
        Pub(new ShowPasswordMiniGamePopupCommand { hintType = "Lock" });
        Press(ui, "ButtonCheck");
        UnityHost.RunFrames(3);
        Assert.Empty(opened);
        Press(ui, "ImageLock/ChangeNumberButtons/2Minus");
        Press(ui, "ImageLock/ChangeNumberButtons/3Plus");
        Press(ui, "ButtonCheck");
        UnityHost.RunFrames(3);
        Assert.Single(opened);
        Assert.Equal("", PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastMinigameCategory").AsString);
    }

    [Fact] // 5.6: a loaded save resumes the lock with its code
    public void PasswordLockResumesAfterALoad()
    {
        Start();
        var ui = Lock();
        var opened = Catch<MinigameSuccessEvent>();
        foreach (var (name, value) in new (string, object)[] { ("LastMinigameCategory", "FindPassword"), ("LastMinigameGoal", "0001"), ("LastMinigameNumber", 2) })
            PixelCrushers.DialogueSystem.DialogueLua.SetVariable(name, value);
        Pub(new LoadGameDataEvent { State = LoadGameDataEventState.Completed });
        Pub(new ShowPasswordMiniGamePopupCommand { hintType = "Lock" });
        Press(ui, "ImageLock/ChangeNumberButtons/4Plus");
        Press(ui, "ButtonCheck");
        UnityHost.RunFrames(3);
        Assert.Single(opened);
    }

    static (SearchItemMinigameUIView, BehaviorTree) Search()
    {
        GlobalVariables.Instance.SetVariable("SearchItemMinigameManager", new SharedGameObject());
        BehaviorTree manager = null;
        var ui = View<SearchItemMinigameUIView>("PnlGuidePopup/{TextGuide,ButtonStart/TextStart} PnlSearchedItem/ImageItem{1..4} SearchItemMinigameManager", before: v =>
        {
            var go = At(v, "SearchItemMinigameManager");
            manager = go.AddComponent<BehaviorTree>();
            manager.SetVariable("timer", new SharedFloat());
            go.AddComponent<BehaviorTree>().Group = 1;
            go.AddComponent<VariableSynchronizer>();
        });
        return (ui, manager);
    }

    static void Touch(BehaviorTree manager, params string[] items) { foreach (var i in items) manager.SendEvent<object>("ItemTouch", new GameObject("Item_" + i)); }

    [Fact] // 5.7: every hidden item found ends the search; a wrong object only gets a remark
    public void SearchEndsWhenEveryItemIsFound()
    {
        Start();
        var (ui, manager) = Search();
        var done = Catch<FinishMinigameCommand>();
        var remarks = Catch<MinigameMessageCommand>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.SearchItem, MinigameNumber = 2, Timer = 60 });
        Click(At<Button>(ui, "PnlGuidePopup/ButtonStart"));
        Assert.Equal(60f, manager.GetVariable("timer").GetValue());
        Touch(manager, "Lamp", "BookStand", "Table", "LeftLabTable");
        Assert.Equal("MinigameMessage_12", Assert.Single(remarks).Message);
        UnityHost.RunSeconds(3.2f);
        Assert.Single(done);
    }

    [Fact] // 5.7: after the time is up, found items no longer count
    public void SearchIgnoresItemsAfterTimeUp()
    {
        Start();
        var (ui, manager) = Search();
        var done = Catch<FinishMinigameCommand>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.SearchItem, MinigameNumber = 2 });
        Click(At<Button>(ui, "PnlGuidePopup/ButtonStart"));
        Pub(new MinigameTimeupEvent());
        Touch(manager, "BookStand", "Table", "LeftLabTable");
        UnityHost.RunSeconds(3.2f);
        Assert.Empty(done);
    }

    static TouchMinigameUIView Target()
    {
        Gde("Game_Sprite", "Sprite_Jar_Broken", "path", "Sprite_Jar_Broken");
        Frame();
        return View<TouchMinigameUIView>("TouchGame/TouchGameButton/Button:I TouchGame/{TouchGameDirection,TouchGameTouchGuide} Count/{1..9}", before: v =>
        {
            v.uiContainer.AddComponent<VariableSynchronizer>();
            v.uiContainer.AddComponent<BehaviorTree>().enabled = false;
            v.uiContainer.AddComponent<BehaviorTree>().Group = 1;
            Set(v, "infos", new List<TouchGameLevelDesign> { new TouchGameLevelDesign { LevelDesign = "1", BreakingSound = "Break", SpriteKey = "Sprite_Jar,Sprite_Jar_Broken" } });
        });
    }

    [Fact] // 5.8: the target can be tapped once the countdown ends; the goal breaks it
    public void TargetBreaksWhenTheTapGoalIsReached()
    {
        Start();
        var ui = Target();
        var done = Catch<FinishMinigameCommand>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.Touch, MinigameNumber = 1, Timer = 10 });
        var target = At<Button>(ui, "TouchGame/TouchGameButton/Button");
        Assert.False(target.interactable);
        UnityHost.RunSeconds(3.2f);
        Assert.True(target.interactable && ui.uiContainer.GetComponents<BehaviorTree>()[0].enabled);
        Pub(new MinigameSuccessEvent()); // what the logic tree publishes once the taps reach the goal
        Assert.Equal("Sprite_Jar_Broken", target.GetComponent<Image>().sprite.name);
        UnityHost.RunSeconds(1.6f);
        Assert.Single(done);
        Assert.False(ui.uiContainer.activeSelf);
    }

    [Fact] // 5.8: running out of time starts the round again, with the retry message
    public void TargetRoundRestartsAfterTimeUp()
    {
        Start();
        var ui = Target();
        var rounds = Catch<PrepareMinigameCommand>();
        Pub(new StartMinigameCommand { MinigameCategory = MinigameCategory.Touch, MinigameNumber = 1, Timer = 1 });
        UnityHost.RunSeconds(8);
        Assert.Equal(2, rounds.Count);
        Assert.Equal("MinigameMessage_34", rounds[1].MessageAfterGameOver);
    }
}
