// Scene building for the UI, minigame and debug screen tests: a booted game and views on object trees shaped as
// their Find paths need.
using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.UI;
using Welravia;
using static Scenes;

static class UIScenes
{
    static readonly Dictionary<char, Type> Codes = new Dictionary<char, Type>
    {
        ['B'] = typeof(Button), ['I'] = typeof(Image), ['T'] = typeof(TMPro.TextMeshProUGUI), ['X'] = typeof(Text), ['A'] = typeof(Animator),
        ['C'] = typeof(CanvasGroup), ['R'] = typeof(ScrollRect), ['Q'] = typeof(ToggleGroup), ['U'] = typeof(DoozyUI.UIElement),
    };

    /// <summary>Boots the game (kernel scene and intro) and lets the kernel load its data.</summary>
    public static void Boot(Action beforeKernel = null)
    {
        StartGame();
        beforeKernel?.Invoke(); // what it subscribes to hears events before the services do
        UnityHost.RunFrames(3);
    }

    /// <summary>The field's player, as far as the screens use it: its control flags, its position and its touch pointer.</summary>
    public static BasePlayerViewModel Player()
    {
        var go = new GameObject("Player");
        go.SetActive(false);
        var player = go.AddComponent<BasePlayerView>();
        var touch = go.AddComponent<BasePlayerTouchControllerVC>();
        Set(touch, "_animTouchPointerUI", go.AddComponent<Animator>());
        Set(player, "_basePlayerTouchControllerVC", touch);
        player.IsoObject = go.AddComponent<IsoObject>();
        player.ViewModelObject = new BasePlayerViewModel(uFrameKernel.EventAggregator);
        typeof(MMTools).GetField("_player", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, player);
        return player.BasePlayer;
    }

    /// <summary>Shell-like braces: "A/{b,c/{d,e}}" gives A/b, A/c/d, A/c/e; "{1..3}" counts.</summary>
    static IEnumerable<string> Expand(string s)
    {
        int open = s.IndexOf('{'), close = open, depth = 0, start = 0;
        if (open < 0) { yield return s; yield break; }
        for (; close < s.Length; close++) if (s[close] == '{') depth++; else if (s[close] == '}' && --depth == 0) break;
        var inner = s.Substring(open + 1, close - open - 1);
        var parts = new List<string>();
        for (int i = 0; i < inner.Length; i++)
            if (inner[i] == '{') depth++;
            else if (inner[i] == '}') depth--;
            else if (inner[i] == ',' && depth == 0) { parts.Add(inner.Substring(start, i - start)); start = i + 1; }
        parts.Add(inner.Substring(start));
        if (parts.Count == 1 && inner.Contains(".."))
        {
            var r = inner.Split("..").Select(int.Parse).ToArray();
            parts = Enumerable.Range(r[0], r[1] - r[0] + 1).Select(i => i.ToString()).ToList();
        }
        foreach (var p in parts) foreach (var e in Expand(s.Substring(0, open) + p + s.Substring(close + 1))) yield return e;
    }

    /// <summary>
    /// A view T on a new object holding the paths of spec (see Paths and Tree): '~' paths under the view's object, the rest
    /// under uiContainer. The view then goes through Awake and, a frame later, KernelLoaded and Bind.
    /// </summary>
    public static T View<T>(string spec, string container = "Container", Action<T> before = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.SetActive(false);
        GameObject box = container == null ? null : Tree(go, container);
        foreach (var p in Paths(spec)) Tree(p[0] == '~' || box == null ? go : box, p.TrimStart('~'));
        var view = go.AddComponent<T>();
        if (view is BaseUIView ui && box != null) ui.uiContainer = box;
        before?.Invoke(view);
        go.SetActive(true);
        UnityHost.RunFrames(2);
        return view;
    }

    /// <summary>The paths of a spec (space-separated, with braces as in Expand).</summary>
    public static IEnumerable<string> Paths(string spec) => spec.Split(' ', StringSplitOptions.RemoveEmptyEntries).SelectMany(Expand);

    /// <summary>Makes (or finds) the child at path; each object made gets the component its name prefix picks (Button/Btn, Toggle,
    /// Slider, Image/Img, Text/Txt), and "path:Codes" adds the components of Codes.</summary>
    public static GameObject Tree(GameObject parent, string spec)
    {
        var parts = spec.Split(':');
        foreach (var name in parts[0].Split('/')) parent = parent.transform.Find(name)?.gameObject ?? Kid(parent, name, Guess(name).ToArray());
        return Kid(parent, "", parts.Length > 1 ? parts[1].Select(c => Codes[c]).ToArray() : Type.EmptyTypes);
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

    /// <summary>The text shown at path.</summary>
    public static string Txt(Component view, string path) => At<TMPro.TextMeshProUGUI>(view, path).text;

    static System.Reflection.FieldInfo Field(object target, string name)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
            if (t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) is { } f) return f;
        throw new MissingFieldException(target.GetType().Name, name);
    }

    /// <summary>Sets a field that the scene sets in the inspector.</summary>
    public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

    /// <summary>Reads a private field: what the player sees on screen.</summary>
    public static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

    /// <summary>The generic modal popup, as the game scene holds it.</summary>
    public static BaseModalPopupUIView Modal() => View<BaseModalPopupUIView>(
        "PnlPopupUI/{ImgHeader,Header/TextHeader,TextDesc,TextFooter1,TextFooter2,SpaceFooterStart,SpaceFooterEnd,BtnGroup/{BtnYes,BtnYes2,BtnNo}/Text}");

    /// <summary>The player's tap on the modal's yes button.</summary>
    public static void Yes(BaseModalPopupUIView modal) => Click(At(modal, "PnlPopupUI/BtnGroup/BtnYes").transform);
}
