// Scene building for the field, dialogue, Behavior Designer and sequencer tests: a booted game with the level's
// object roots, the character prefabs its spawner loads, status records for them, and a record of what is published.
using System;
using System.Collections.Generic;
using System.Reflection;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.TextMeshPro;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.UI;
using Welravia;

static class FieldScenes
{
    public static GameManagerViewModel GM => uFrameKernel.Container.Resolve<GameManagerViewModel>("GameManager");
    public static GameObject Field { get; private set; }
    public static GameObject Player { get; private set; }
    public static LevelScene Level { get; private set; }

    /// <summary>Boots the game with a level's object roots and the player (away from the origin), as a level holds them.</summary>
    public static void Boot()
    {
        global::Boot.Start(BootTests.FreshDataPath());
        // MMTools caches the game manager's view model in a static, which outlives the engine's reset: forget the last one.
        typeof(MMTools).GetField("_gameManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Prefabs();
        var root = new GameObject("_GameSceneRoot") { tag = "LevelScene" };
        Level = root.AddComponent<LevelScene>();
        Level.Name = "Level_Study";
        Field = Kid(root, "Field");
        foreach (var f in new[] { "Characters", "Items", "Settings", "Positions/Entrances", "Positions/QuestCancels", "Triggers", "Tiles" }) Path(Field, f);
        UnityHost.RunFrames(3);
        Player = Spawn("Player", 20, 0);
    }

    static void Prefabs()
    {
        UnityHost.AddResource("Prefabs/UI/TouchPointerUI", UnityHost.NewPrefab("TouchPointerUI", typeof(Animator)));
        var player = UnityHost.NewPrefab("Player", typeof(IsoObject), typeof(PolyNav.PolyNavAgent), typeof(Rigidbody2D), typeof(Selector),
            typeof(BasePlayerView), typeof(BasePlayerTouchControllerVC));
        Kid(player, "BarkUI", typeof(RectTransform), typeof(TextMeshProBarkUI));
        Trigger(Kid(player, "TriggerBox", typeof(BoxCollider2D), typeof(BasePlayerTriggerBoxVC))).tag = "PlayerTriggerBox";
        UnityHost.AddResource("Prefabs/Characters/Parents/Player", player);
        Pool("Player", player, 1);

        var npc = UnityHost.NewPrefab("NPC", typeof(IsoObject), typeof(PolyNav.PolyNavAgent), typeof(BaseNPCView));
        Kid(npc, "BarkUI", typeof(RectTransform), typeof(TextMeshProBarkUI));
        Trigger(Kid(npc, "TriggerBox", typeof(BoxCollider2D), typeof(BaseNPCTriggerBoxVC)));
        Trigger(Kid(npc, "AutoGossipTriggerBox", typeof(BoxCollider2D), typeof(BaseNPCAutoGossipTriggerBoxVC)));
        Icon(npc);
        Kid(Kid(npc, "NameUI", typeof(RectTransform), typeof(Canvas)), "TextName", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI));
        UnityHost.AddResource("Prefabs/Characters/Parents/NPC", npc);
        Pool("NPC", npc, 3);

        var body = UnityHost.NewPrefab("Body", typeof(SmoothMoves.BoneAnimation), typeof(SkinnedMeshRenderer), typeof(CharacterAutoAction));
        body.GetComponent<SmoothMoves.BoneAnimation>().mAnimationClips.AddRange(new[]
        {
            new SmoothMoves.AnimationClipSMR { animationName = "Stand_1", wrapMode = WrapMode.Loop },
            new SmoothMoves.AnimationClipSMR { animationName = "Nod_1" },
        });
        UnityHost.AddResource("Prefabs/Characters/Bodies/Body", body);
    }

    // The kernel's start made the pools from blank placeholders (the prefabs are engine assets): remake them.
    static void Pool(string name, GameObject prefab, int size)
    {
        ObjectPoolingManager.Instance.RemoveObjectPool(name);
        ObjectPoolingManager.Instance.CreatePool(name, prefab, size, size);
    }

    /// <summary>Gives an actor a status record for its Lua status (Status_1 reads Name_1) with a body, so that it can be spawned.</summary>
    public static void Status(string actor)
    {
        var key = actor + "_" + ((int)DialogueLua.GetActorField(actor, "Status").AsString.ConvertStringToEnum<ObjectStatus>() - 1);
        GDEDataManager.DataDictionary[key] = new Dictionary<string, object>
        {
            ["_gdeSchema"] = "Game_ObjectStatusData", ["bodyType"] = "Body", ["defaultAnimationName"] = "", ["directionType"] = "Eight",
            ["isDirectionChangeAvailable"] = true, ["spriteKey"] = "", ["triggerIconOffset"] = new Dictionary<string, object> { ["x"] = 0, ["y"] = 0 },
        };
        GDEDataManager.RegisterItem("Game_ObjectStatusData", key);
    }

    /// <summary>Spawns a character as the level does (MMTools.CreateObject) and lets it bind.</summary>
    public static GameObject Spawn(string actor, float x = 0, float y = 0)
    {
        Status(actor == "Player" ? DialogueLua.GetActorField("Player", "CharacterType").AsString : actor);
        var go = MMTools.CreateObject(ObjectType.Character, actor, new Vector3(x, y, 0), false, ObjectDirection.LeftDown);
        UnityHost.RunFrames(3);
        return go;
    }

    /// <summary>Puts an object of the level (inactive until Live) under a folder of the field at an iso position.</summary>
    public static GameObject Place(string folder, string name, float x, float y)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(Path(Field, folder).transform, false);
        go.AddComponent<IsoObject>().Position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>Adds the object's view, wakes the object and lets it bind, as a loaded level does.</summary>
    public static GameObject Live(GameObject go, Type view)
    {
        go.AddComponent(view);
        go.SetActive(true);
        UnityHost.RunFrames(3);
        return go;
    }

    public static GameObject Icon(GameObject go) =>
        Kid(Kid(go, "TriggerIcon", typeof(RectTransform), typeof(Canvas), typeof(TriggerIconNewVC)), "Button", typeof(RectTransform), typeof(Image), typeof(Button));

    /// <summary>An item of the level with its trigger box and tap icon.</summary>
    public static GameObject Item(string name, float x, float y)
    {
        var go = Place("Items", name, x, y);
        go.AddComponent<SpriteRenderer>();
        Trigger(Kid(go, "TriggerBox", typeof(BoxCollider2D), typeof(BaseItemTriggerBoxVC)));
        Icon(go);
        Status(name);
        return Live(go, typeof(BaseItemView));
    }

    /// <summary>Moves the player onto a world position; its trigger box meets what is there on the next frames.</summary>
    public static void Walk(Vector3 world)
    {
        Player.transform.position = world;
        UnityHost.RunFrames(2);
    }

    public static void Tap(GameObject withIcon) =>
        withIcon.transform.Find("TriggerIcon").GetComponentInChildren<Button>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));

    public static List<T> Catch<T>()
    {
        var list = new List<T>();
        uFrameKernel.EventAggregator.GetEvent<T>().Subscribe(list.Add);
        return list;
    }

    public static void Pub<T>(T evt) => uFrameKernel.EventAggregator.Publish(evt);

    public static GameObject Kid(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        foreach (var t in components) if (go.GetComponent(t) == null) go.AddComponent(t);
        return go;
    }

    public static GameObject Trigger(GameObject go)
    {
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    public static GameObject Path(GameObject parent, string path)
    {
        var t = parent.transform;
        foreach (var n in path.Split('/')) t = t.Find(n) ?? Kid(t.gameObject, n).transform;
        return t.gameObject;
    }
}
