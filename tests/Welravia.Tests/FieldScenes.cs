// Scene building for the field, dialogue, Behavior Designer and sequencer tests: a booted game with the level's
// object roots and the character prefabs its spawner loads.
using System;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.TextMeshPro;
using UnityEngine;
using UnityEngine.UI;
using Welravia;
using static Scenes;

static class FieldScenes
{
    public static GameObject Field { get; private set; }
    public static GameObject Player { get; private set; }
    public static LevelScene Level { get; private set; }

    /// <summary>Boots the game with the start's level scene, whose setup spawns the player at its entrance (away from the origin).</summary>
    public static void Boot()
    {
        StartGame();
        NpcPrefab();
        var root = global::Boot.SceneRoot("Level_Study");
        Level = root.GetComponent<LevelScene>();
        Level.Name = "Level_Study";
        Level.Settings = new LevelSceneSettings { prevSceneName = "MainMenuScene" };
        Field = Level.levelField;
        Field.transform.Find("Positions/Entrances/Entrance_Study").GetComponent<IsoObject>().Position = new Vector3(20, 0, 0);
        UnityHost.RunFrames(5);
        Player = MMTools.Player.gameObject;
    }

    static void NpcPrefab()
    {
        var npc = UnityHost.NewPrefab("NPC", typeof(IsoObject), typeof(PolyNav.PolyNavAgent), typeof(BaseNPCView));
        Kid(npc, "BarkUI", typeof(TextMeshProBarkUI));
        Trigger(Kid(npc, "TriggerBox", typeof(BoxCollider2D), typeof(BaseNPCTriggerBoxVC)));
        Trigger(Kid(npc, "AutoGossipTriggerBox", typeof(BoxCollider2D), typeof(BaseNPCAutoGossipTriggerBoxVC)));
        Icon(npc);
        Kid(Kid(npc, "NameUI", typeof(Canvas)), "TextName", typeof(TMPro.TextMeshProUGUI));
        UnityHost.AddResource("Prefabs/Characters/Parents/NPC", npc);
        ObjectPoolingManager.Instance.RemoveObjectPool("NPC"); // the kernel's start pooled a blank placeholder: the start holds no NPC prefab
        ObjectPoolingManager.Instance.CreatePool("NPC", npc, 3, 3);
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
        go.transform.SetParent(Kid(Field, folder).transform, false);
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

    static GameObject Icon(GameObject go) =>
        Kid(Kid(go, "TriggerIcon", typeof(Canvas), typeof(TriggerIconNewVC)), "Button", typeof(Image), typeof(Button));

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

    public static void Tap(GameObject withIcon) => Click(withIcon.transform.Find("TriggerIcon").GetComponentInChildren<Button>());
}
