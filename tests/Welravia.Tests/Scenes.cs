// What the scene building of every test group shares: a fresh boot of the start, a record of what is published and
// logged, the player's tap, GDE records and object paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.UI;
using Welravia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scenes
{
    public static readonly List<string> Logs = new List<string>();
    static Scenes() => Application.logMessageReceived += (text, _, __) => Logs.Add(text);

    public static string FreshDataPath() =>
        Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welravia-tests", Path.GetRandomFileName())).FullName;

    /// <summary>Builds the start's scenes on a fresh data folder (or on path); MMTools' cached game manager outlives the engine's reset, so it is forgotten.</summary>
    public static void StartGame(string path = null)
    {
        Logs.Clear();
        global::Boot.Start(path ?? FreshDataPath());
        typeof(MMTools).GetField("_gameManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public static GameManagerViewModel GM => uFrameKernel.Container.Resolve<GameManagerViewModel>("GameManager");

    public static string Crowns => EncryptedStorage.Instance.GetCurrency();

    /// <summary>Gives the thread the culture of a device that writes the day first, until the result is disposed.</summary>
    public static IDisposable DayFirstCulture()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-GB");
        return System.Reactive.Disposables.Disposable.Create(() => CultureInfo.CurrentCulture = culture);
    }

    /// <summary>Records every T published from now on.</summary>
    public static List<T> Catch<T>()
    {
        var list = new List<T>();
        uFrameKernel.EventAggregator.GetEvent<T>().Subscribe(list.Add);
        return list;
    }

    public static void Pub<T>(T evt) => uFrameKernel.EventAggregator.Publish(evt);

    /// <summary>The player's tap on a button (only an active, interactable one reacts).</summary>
    public static void Click(Component c) =>
        c.GetComponent<Button>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));

    /// <summary>Adds (or replaces) a GDE record, as the data file would hold it (fields as name, value pairs).</summary>
    public static void Gde(string schema, string key, params object[] fields)
    {
        var record = new Dictionary<string, object> { ["_gdeSchema"] = schema };
        for (int i = 0; i + 1 < fields.Length; i += 2) record[(string)fields[i]] = fields[i + 1];
        GDEDataManager.DataDictionary[key] = record;
        GDEDataManager.RegisterItem(schema, key);
    }

    /// <summary>A record of the loaded game data, to change its fields.</summary>
    public static Dictionary<string, object> Record(string key) => (Dictionary<string, object>)GDEDataManager.DataDictionary[key];

    /// <summary>Gives an actor a status record for its Lua status (Status_1 reads Name_1) with the start's body, so that it can be spawned.</summary>
    public static void Status(string actor) =>
        Gde("Game_ObjectStatusData", actor + "_" + ((int)DialogueLua.GetActorField(actor, "Status").AsString.ConvertStringToEnum<ObjectStatus>() - 1),
            "bodyType", "Utterson", "defaultAnimationName", "", "directionType", "Eight", "isDirectionChangeAvailable", true, "spriteKey", "",
            "triggerIconOffset", new Dictionary<string, object> { ["x"] = 0, ["y"] = 0 });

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

    public static GameObject Trigger(GameObject go)
    {
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }
}
