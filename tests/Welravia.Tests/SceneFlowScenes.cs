// Scene building for the scene-flow, save/load and service tests: a booted game, the scenes a level start loads,
// the save file and views on object trees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.UI;
using Welravia;
using static Scenes;

static class Flow
{
    /// <summary>Where the game keeps its save: on a phone, under the persistent data folder each test gets afresh.</summary>
    public static string SaveFile => MMTools.GetPathForDocumentsFile("/Resources/Data/SaveData.txt");

    public static void WriteSave(string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
        File.WriteAllText(SaveFile, text);
    }

    public static string Var(string name) => DialogueLua.GetVariable(name).AsString;

    /// <summary>
    /// Boots as a phone with a fresh data folder (so no save file); consents are already given unless told otherwise, and
    /// prefs (and a save) are seeded before the boot reads them.
    /// </summary>
    public static void Boot(bool agreed = true, Action seed = null)
    {
        var path = FreshDataPath();
        UnityHost.PersistentDataPath = path;
        Application.platform = RuntimePlatform.Android;
        if (agreed) foreach (var k in new[] { "Key_PolicyAgreement", "Key_GDPRAgreement", "Key_TriggerWarningAgreement" }) PlayerPrefs.SetInt(k, 1);
        seed?.Invoke();
        PlayerPrefs.Save();
        StartGame(path);
        UnityHost.RunFrames(2);
    }

    /// <summary>Runs the intro's guide popup and the transition until the main menu's screen shows (and, on tap, its menu).</summary>
    public static MenuScreenView ToMainMenu(bool tap = true)
    {
        MenuScreenView menu = null;
        global::Boot.Run(() => global::Boot.TapShownPopup(), 300);
        global::Boot.Run(() => (menu = UnityEngine.Object.FindObjectOfType<MenuScreenView>()) != null && menu.uiContainer.activeSelf, 300);
        if (tap) global::Boot.TapMainMenu();
        if (tap) UnityHost.RunSeconds(1.1f);
        return menu;
    }

    /// <summary>From the main menu, presses Play with no save and runs until the level has started (status Normal).</summary>
    public static void StartNewGame()
    {
        ToMainMenu();
        global::Boot.TapMainMenu();
        global::Boot.Run(() => GM.GameStatus == GameStatus.Normal && Var("CurSceneName") == "Level_Study", 600);
    }

    /// <summary>
    /// A view on a new object whose tree holds the paths of spec ("path:codes", space-separated; codes B Button,
    /// I Image, T TextMeshProUGUI, C CanvasGroup, S ScrollRect). A UI view's paths go under its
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
        ['B'] = typeof(Button), ['I'] = typeof(Image), ['T'] = typeof(TMPro.TextMeshProUGUI), ['C'] = typeof(CanvasGroup), ['S'] = typeof(ScrollRect),
    };
}
