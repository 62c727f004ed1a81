// Scene building for the scene-flow, save/load and service tests: a booted game, the scenes a level start loads,
// the player prefab the level spawns, GDE records a test needs, and a record of what is published and logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.UI;
using Welravia;

static class Flow
{
    public static readonly List<string> Logs = new List<string>();
    static Flow() => Application.logMessageReceived += (text, _, __) => Logs.Add(text);

    /// <summary>Where the game keeps its save: on a phone, under the persistent data folder each test gets afresh.</summary>
    public static string SaveFile => MMTools.GetPathForDocumentsFile("/Resources/Data/SaveData.txt");

    public static void WriteSave(string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
        File.WriteAllText(SaveFile, text);
    }

    public static GameManagerViewModel GM => uFrameKernel.Container.Resolve<GameManagerViewModel>("GameManager");
    public static string Var(string name) => DialogueLua.GetVariable(name).AsString;

    /// <summary>
    /// Boots as a phone with a fresh data folder (so no save file); consents are already given unless told otherwise, and
    /// prefs (and a save) are seeded before the boot reads them. Level scenes hold a field and the game scene's managers stay.
    /// </summary>
    public static void Boot(bool agreed = true, Action seed = null)
    {
        Logs.Clear();
        var path = BootTests.FreshDataPath();
        UnityHost.PersistentDataPath = path;
        Application.platform = RuntimePlatform.Android;
        if (agreed) foreach (var k in new[] { "Key_PolicyAgreement", "Key_GDPRAgreement", "Key_TriggerWarningAgreement" }) PlayerPrefs.SetInt(k, 1);
        seed?.Invoke();
        PlayerPrefs.Save();
        global::Boot.Start(path);
        SceneManagementService.SceneContent = s => s.StartsWith("Level_") ? Level(s) : Prefab(global::Boot.SceneRoot(s));
        typeof(MMTools).GetField("_gameManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Keep(new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManagerView>());
        Keep(new GameObject("LevelManager").AddComponent<LevelManagerView>());
        UnityHost.RunFrames(2);
    }

    // As the menu prefab has it, the menu panel waits behind the title.
    static GameObject Prefab(GameObject root)
    {
        root?.transform.Find("Canvas/MenuScreen/Container/PnlMenu")?.gameObject.SetActive(false);
        return root;
    }

    static void Keep(Component c) => UnityEngine.Object.DontDestroyOnLoad(c.gameObject);

    /// <summary>A level scene: its uFrame root with the (inactive) field, its entrance and object parents.</summary>
    static GameObject Level(string scene)
    {
        var root = new GameObject("_GameSceneRoot");
        var level = root.AddComponent<LevelScene>();
        level.levelField = Kid(root, "Field");
        level.levelField.SetActive(false);
        foreach (var f in new[] { "Characters", "Items", "Settings", "Positions/QuestCancels", "Triggers", "Tiles" }) Kid(level.levelField, f);
        Kid(level.levelField, "Positions/Entrances/Entrance_" + scene.Substring(6), typeof(IsoObject));
        return root;
    }

    /// <summary>The player prefab (the kernel's start pooled a blank placeholder) and the status record it is set up from.</summary>
    public static void PlayerPrefab()
    {
        var player = UnityHost.NewPrefab("Player", typeof(IsoObject), typeof(PolyNav.PolyNavAgent), typeof(Rigidbody2D), typeof(Selector), typeof(BasePlayerView), typeof(BasePlayerTouchControllerVC));
        player.tag = "Player";
        Kid(player, "BarkUI", typeof(PixelCrushers.DialogueSystem.TextMeshPro.TextMeshProBarkUI));
        var box = Kid(player, "TriggerBox", typeof(BoxCollider2D), typeof(BasePlayerTriggerBoxVC));
        box.tag = "PlayerTriggerBox";
        box.GetComponent<BoxCollider2D>().isTrigger = true;
        UnityHost.AddResource("Prefabs/UI/TouchPointerUI", UnityHost.NewPrefab("TouchPointerUI", typeof(Animator)));
        UnityHost.AddResource("Prefabs/Characters/Parents/Player", player);
        UnityHost.AddResource("Prefabs/Characters/Bodies/Body", UnityHost.NewPrefab("Body", typeof(SmoothMoves.BoneAnimation), typeof(SkinnedMeshRenderer), typeof(CharacterAutoAction)));
        ObjectPoolingManager.Instance.RemoveObjectPool("Player");
        ObjectPoolingManager.Instance.CreatePool("Player", player, 1, 1);
        var actor = DialogueLua.GetActorField("Player", "CharacterType").AsString;
        Gde("Game_ObjectStatusData", actor + "_" + ((int)DialogueLua.GetActorField(actor, "Status").AsString.ConvertStringToEnum<ObjectStatus>() - 1),
            ("bodyType", "Body"), ("defaultAnimationName", ""), ("directionType", "Eight"), ("isDirectionChangeAvailable", true), ("spriteKey", ""),
            ("triggerIconOffset", new Dictionary<string, object> { ["x"] = 0, ["y"] = 0 }));
    }

    /// <summary>Adds (or replaces) a GDE record, as the data file would hold it.</summary>
    public static void Gde(string schema, string key, params (string field, object value)[] fields)
    {
        var record = new Dictionary<string, object> { ["_gdeSchema"] = schema };
        foreach (var (f, v) in fields) record[f] = v;
        GDEDataManager.DataDictionary[key] = record;
        GDEDataManager.RegisterItem(schema, key);
    }

    /// <summary>Runs the intro's guide popup and the transition until the main menu's screen shows (and, on tap, its menu).</summary>
    public static MenuScreenView ToMainMenu(bool tap = true)
    {
        MenuScreenView menu = null;
        global::Boot.Run(() => global::Boot.TapShownPopup(), 300);
        global::Boot.Run(() => (menu = UnityEngine.Object.FindObjectOfType<MenuScreenView>()) != null && menu.uiContainer.activeSelf, 300);
        if (tap) Click(menu.uiContainer.transform.Find("Background/BtnTapToStart"));
        if (tap) UnityHost.RunSeconds(1.1f);
        return menu;
    }

    /// <summary>From the main menu, presses Play with no save and runs until the level has started (status Normal).</summary>
    public static void StartNewGame()
    {
        PlayerPrefab();
        var menu = ToMainMenu();
        Click(menu.uiContainer.transform.Find("PnlMenu/PnlStickMenu/BtnPlayGame"));
        global::Boot.Run(() => GM.GameStatus == GameStatus.Normal && Var("CurSceneName") == "Level_Study", 600);
    }

    public static List<T> Catch<T>()
    {
        var list = new List<T>();
        uFrameKernel.EventAggregator.GetEvent<T>().Subscribe(list.Add);
        return list;
    }

    public static void Pub<T>(T evt) => uFrameKernel.EventAggregator.Publish(evt);

    /// <summary>The player's tap on a button.</summary>
    public static void Click(Component c) =>
        c.GetComponent<Button>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));

    /// <summary>Makes (or finds) the child at path (an empty one is parent itself) and gives it the components.</summary>
    public static GameObject Kid(GameObject parent, string path, params Type[] components)
    {
        var t = parent.transform;
        foreach (var name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            var next = t.Find(name);
            if (next == null)
            {
                next = new GameObject(name, typeof(RectTransform)).transform;
                next.SetParent(t, false);
            }
            t = next;
        }
        foreach (var c in components) if (t.GetComponent(c) == null) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    /// <summary>
    /// A view on a new object whose tree holds the paths of spec ("path:codes", space-separated; codes B Button,
    /// G Toggle, I Image, T TextMeshProUGUI, C CanvasGroup, S ScrollRect, L Slider). A UI view's paths go under its
    /// uiContainer. The view wakes when the object is activated, under parent (if given).
    /// </summary>
    public static T View<T>(string spec, GameObject parent = null, bool container = true) where T : Component
    {
        var go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        var box = container ? Kid(go, "Container") : go;
        foreach (var part in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var p = part.Split(':');
            Kid(box, p[0], (p.Length > 1 ? p[1] : "").Select(c => Codes[c]).ToArray());
        }
        var view = go.AddComponent<T>();
        if (view is BaseUIView ui && container) ui.uiContainer = box;
        go.SetActive(true);
        return view;
    }

    static readonly Dictionary<char, Type> Codes = new Dictionary<char, Type>
    {
        ['B'] = typeof(Button), ['G'] = typeof(Toggle), ['I'] = typeof(Image), ['T'] = typeof(TMPro.TextMeshProUGUI),
        ['C'] = typeof(CanvasGroup), ['S'] = typeof(ScrollRect), ['L'] = typeof(Slider),
    };
}
