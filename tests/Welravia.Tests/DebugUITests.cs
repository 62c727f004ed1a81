// Tests of the debug screens (jobs 8.1–8.3 of the inventory), which a debug build opens over the game.
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Welravia;
using Xunit;
using static UIScenes;
using static Scenes;

public class DebugUITests
{
    static readonly string[] Screens = { "LuaConsole", "SequenceConsole", "Convenience", "DashBoard", "Data", "Dialogue", "LevelSelection" };

    /// <summary>
    /// The debug overlay prefab (Resources/Debug/DebugUICanvas): the select buttons, the typed-sequence field, and the dashboard,
    /// data and Lua console screens (each with its own panel) that fill the root's screen collection.
    /// </summary>
    static GameObject Canvas()
    {
        var prefab = UnityHost.NewPrefab("DebugUICanvas", typeof(RectTransform));
        foreach (var p in Paths("BtnContainer/Btn{" + string.Join(",", Screens) + "} BtnContainer/Sequence Screens/Lua/Panel Screens/Data/Panel/{Save,Reset,Currency,Products}:B " +
            "Screens/DashBoard/Panel/{Level/TextLevel,Chapter/TextChapter,GameState/TextGameState,QuestInfo/{TextQuest,TextQuestState},Entries/E{1..10}/TextEventEntryState} " +
            "Screens/DashBoard/Panel/{ConversationTitle/TextConversationTitle,DialogueID/TextDialogueID,QuestType/TextQuestType,StoneSize/TextStoneSize,StoneNum/TextStoneNum,CompletedStoneCount/TextCompletedStoneCount}"))
            Tree(prefab, p);
        Transform Find(string path) => prefab.transform.Find(path);
        T Screen<T>(string name) where T : BaseUIView
        {
            var view = Find("Screens/" + name).gameObject.AddComponent<T>();
            view.uiContainer = Find("Screens/" + name + "/Panel").gameObject;
            Set(view, "_CloseButton", Tree(view.uiContainer, "Close:B").GetComponent<Button>());
            return view;
        }
        var root = prefab.AddComponent<DebugUIRootView>();
        root.DebugBtnContainer = Find("BtnContainer").gameObject;
        foreach (var s in Screens) Set(root, "_Select" + s + "Button", Find("BtnContainer/Btn" + s).GetComponent<Button>());
        Set(root, "_CollectionsParent", Find("Screens"));
        Set(root, "_CollectionsViewFirst", true);
        Find("BtnContainer/Sequence").gameObject.AddComponent<InputField>();
        Find("BtnContainer/Sequence").gameObject.AddComponent<ShootSequence>();
        var dash = Screen<DashBoardDebugUIView>("DashBoard");
        foreach (var f in new[] { "Level", "Chapter", "GameState", "QuestInfo", "ConversationTitle", "DialogueID", "QuestType", "StoneSize", "StoneNum", "CompletedStoneCount" })
            Set(dash, "pnl" + f, Find("Screens/DashBoard/Panel/" + f));
        dash.pnlQuestEntryContainer = Find("Screens/DashBoard/Panel/Entries");
        var data = Screen<DataDebugUIView>("Data");
        (data.btnGameDataSave, data.btnGameDataReset, data.btnCurrencyReset, data.btnAllSavedProductInEncryptedStorageReset) =
            (Find("Screens/Data/Panel/Save").GetComponent<Button>(), Find("Screens/Data/Panel/Reset").GetComponent<Button>(),
             Find("Screens/Data/Panel/Currency").GetComponent<Button>(), Find("Screens/Data/Panel/Products").GetComponent<Button>());
        Screen<LuaConsoleDebugUIViewBase>("Lua");
        return prefab;
    }

    /// <summary>Boots a debug build whose resources hold the overlay; the kernel's start instantiates it.</summary>
    static DebugUIRootView Overlay()
    {
        Boot(() => UnityHost.AddResource("Debug/DebugUICanvas", Canvas()));
        return Object.FindObjectOfType<DebugUIRootView>();
    }

    static void Select(DebugUIRootView root, string screen) => Click(root.transform.Find("BtnContainer/Btn" + screen));

    static GameObject Panel(DebugUIRootView root, string screen) => root.transform.Find("Screens/" + screen + "/Panel").gameObject;

    [Fact] // 8.1: the overlay is made once at boot; its toggle hides the buttons; a select shows one screen and closes the others
    public void DebugOverlayTogglesAndSelectsOneScreen()
    {
        var root = Overlay();
        Assert.Single(Object.FindObjectsOfType<DebugUIRootView>());
        Select(root, "Data");
        Assert.True(Panel(root, "Data").activeSelf);
        Select(root, "DashBoard");
        Assert.False(Panel(root, "Data").activeSelf);
        Assert.True(Panel(root, "DashBoard").activeSelf);
        root.OnToggleDebugBtnContainer();
        Assert.False(root.DebugBtnContainer.activeSelf);
    }

    [Fact] // 8.2: the dashboard shows the level, chapter and state; the data tools save, reset the crowns, the products and the game data
    public void DebugDataToolsSaveAndResetTheGame()
    {
        var root = Overlay();
        Player();
        var chapter = DialogueLua.GetVariable("Chapter").AsInt;
        DialogueLua.SetVariable("CurLevelName", "Study");
        DialogueLua.SetVariable("Chapter", 3);
        Select(root, "DashBoard");
        Assert.Equal(("Study", "3", "Normal"), (Text(root, "DashBoard/Panel/Level/TextLevel"), Text(root, "DashBoard/Panel/Chapter/TextChapter"),
            Text(root, "DashBoard/Panel/GameState/TextGameState")));
        EncryptedStorage.IncreaseCurrency(50);
        EncryptedStorage.ReceiveNonRepeatableProductReward("Reward_FacebookLike");
        Select(root, "Data");
        Click(root.transform.Find("Screens/Data/Panel/Save"));
        Assert.Contains("Variable[\"Chapter\"]=3;", File.ReadAllText(MMTools.GetPathForDocumentsFile("/Resources/Data/SaveData.txt")));
        foreach (var b in new[] { "Currency", "Products", "Reset" }) Click(root.transform.Find("Screens/Data/Panel/" + b));
        Assert.Equal("0", Crowns);
        Assert.False(EncryptedStorage.DidReceiveNRRewardProduct("Reward_FacebookLike"));
        Assert.Equal(chapter, DialogueLua.GetVariable("Chapter").AsInt);
    }

    static string Text(DebugUIRootView root, string path) => root.transform.Find("Screens/" + path).GetComponent<TMPro.TextMeshProUGUI>().text;

    [Fact] // 8.3: the consoles: a console screen is selected, and a typed sequence plays
    public void DebugConsolePlaysATypedSequence()
    {
        var root = Overlay();
        var sounds = Catch<PlayEffectSoundCommand>();
        var logs = Logs;
        Select(root, "LuaConsole");
        Assert.True(Panel(root, "Lua").activeSelf);
        var field = root.transform.Find("BtnContainer/Sequence");
        field.GetComponent<InputField>().text = "PlayEffectSound(Sfx_Click); Delay(0.5)";
        field.GetComponent<ShootSequence>().PlaySequence();
        UnityHost.RunSeconds(1);
        Assert.Equal("Sfx_Click", Assert.Single(sounds).SoundName);
        Assert.Contains("Finished Sequencer : PlayEffectSound(Sfx_Click); Delay(0.5)", logs);
    }
}
