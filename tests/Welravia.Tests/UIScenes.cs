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

    /// <summary>Boots the game (kernel scene and intro) and lets the kernel load its data.</summary>
    public static void Boot() { global::Boot.Start(BootTests.FreshDataPath()); UnityHost.RunFrames(3); }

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

    public static GameObject Find(Component view, string path) => view.transform.Find(path)?.gameObject;
}
