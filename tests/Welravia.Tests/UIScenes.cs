// Scene building for the UI, minigame and debug screen tests: a booted game, views on object trees shaped as
// their Find paths need, and a record of what is published.
using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Welravia;

static class UIScenes
{
    static readonly Dictionary<char, Type> Codes = new Dictionary<char, Type>
    {
        ['B'] = typeof(Button), ['G'] = typeof(Toggle), ['S'] = typeof(Slider), ['I'] = typeof(Image), ['T'] = typeof(TMPro.TextMeshProUGUI),
        ['X'] = typeof(Text), ['A'] = typeof(Animator), ['C'] = typeof(CanvasGroup), ['R'] = typeof(ScrollRect), ['Q'] = typeof(ToggleGroup),
    };

    /// <summary>Boots the game (kernel scene and intro, plus the game scene's UI canvas and game manager view) and lets the kernel load its data.</summary>
    public static void Boot()
    {
        global::Boot.Start(BootTests.FreshDataPath());
        new GameObject("GameUICanvas") { tag = "GameUICanvas" }.AddComponent<Canvas>();
        new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManagerView>();
        typeof(MMTools).GetField("_gameManager", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        UnityHost.RunFrames(3);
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
    public static void Click(Component c) => c.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));

    /// <summary>
    /// A view T on a new object whose child tree holds the paths of spec (space-separated; each object made gets
    /// the component its name prefix picks: Button/Btn, Toggle, Slider, Image/Img, Text/Txt; "Path:Codes" adds more).
    /// A path starting with '~' is made under the view's own object, the rest under uiContainer (when container
    /// is given). The view then goes through Awake and, a frame later, KernelLoaded and Bind.
    /// </summary>
    public static T View<T>(string spec, string container = "Container", Action<T> before = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.SetActive(false);
        GameObject box = container == null ? null : Tree(go, container);
        foreach (var p in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            Tree(p[0] == '~' || box == null ? go : box, p.TrimStart('~'));
        var view = go.AddComponent<T>();
        if (view is BaseUIView ui && box != null) ui.uiContainer = box;
        before?.Invoke(view);
        go.SetActive(true);
        UnityHost.RunFrames(2);
        return view;
    }

    /// <summary>Makes (or finds) the child at path, with the components its spec names.</summary>
    public static GameObject Tree(GameObject parent, string spec)
    {
        var parts = spec.Split(':');
        var t = parent.transform;
        foreach (var name in parts[0].Split('/'))
        {
            var next = t.Find(name);
            if (next == null)
            {
                next = new GameObject(name, typeof(RectTransform)).transform;
                next.SetParent(t, false);
                foreach (var type in Guess(name)) next.gameObject.AddComponent(type);
            }
            t = next;
        }
        if (parts.Length > 1) foreach (var type in parts[1].Select(c => Codes[c])) if (t.GetComponent(type) == null) t.gameObject.AddComponent(type);
        return t.gameObject;
    }

    static IEnumerable<Type> Guess(string name)
    {
        if (name.StartsWith("Button") || name.StartsWith("Btn")) yield return typeof(Button);
        else if (name.StartsWith("Toggle")) yield return typeof(Toggle);
        else if (name.StartsWith("Slider")) yield return typeof(Slider);
        else if (name.StartsWith("Image") || name.StartsWith("Img")) yield return typeof(Image);
        else if (name.StartsWith("Text") || name.StartsWith("Txt")) yield return typeof(TMPro.TextMeshProUGUI);
    }

    /// <summary>The object at path under the view's container (or under the view when it has none).</summary>
    public static GameObject At(Component view, string path) =>
        ((view as BaseUIView)?.uiContainer?.transform ?? view.transform).Find(path)?.gameObject;

    public static T At<T>(Component view, string path) where T : Component => At(view, path).GetComponent<T>();

    /// <summary>Sets a field the scene sets in the inspector (any access level, on the type or a base).</summary>
    public static void Set(object target, string field, object value)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>Adds a record to the loaded game data (fields as name, value pairs).</summary>
    public static void Gde(string schema, string key, params object[] fields)
    {
        var record = new Dictionary<string, object> { ["_gdeSchema"] = schema };
        for (int i = 0; i + 1 < fields.Length; i += 2) record[(string)fields[i]] = fields[i + 1];
        GameDataEditor.GDEDataManager.DataDictionary[key] = record;
        GameDataEditor.GDEDataManager.RegisterItem(schema, key);
    }

    /// <summary>Records the log lines from now on.</summary>
    public static List<string> Logs()
    {
        var list = new List<string>();
        Application.logMessageReceived += (text, trace, type) => list.Add(text);
        return list;
    }

    /// <summary>The generic modal popup, as the game scene holds it.</summary>
    public static BaseModalPopupUIView Modal() => View<BaseModalPopupUIView>("PnlPopupUI/ImgHeader PnlPopupUI/Header/TextHeader PnlPopupUI/TextDesc " +
        "PnlPopupUI/TextFooter1 PnlPopupUI/TextFooter2 PnlPopupUI/SpaceFooterStart PnlPopupUI/SpaceFooterEnd PnlPopupUI/BtnGroup/BtnYes/Text " +
        "PnlPopupUI/BtnGroup/BtnYes2/Text PnlPopupUI/BtnGroup/BtnNo/Text");

    /// <summary>The player's tap on the modal's yes button.</summary>
    public static void Yes(BaseModalPopupUIView modal) => Click(At(modal, "PnlPopupUI/BtnGroup/BtnYes").transform);
}
