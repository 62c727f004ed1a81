// The start does Unity's part of booting and nothing more. It builds the objects that the kernel scene and
// the first scene (IntroScene) hold in the editor and the Player prefab that Resources holds, then drives the Unity
// stand-in's frame loop; the scenes loaded later get their roots from SceneRoot.
using System;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welravia;

public static class Boot
{
    public static GameObject Kernel { get; private set; }
    public static GameObject GameUICanvas { get; private set; }

    // The services the kernel scene holds. ConversationManagerService, an earlier twin of EventManagerService,
    // is built but not placed here: both register the same Lua functions.
    static readonly Type[] Services =
    {
        typeof(InitializationService), typeof(GameManagerService), typeof(GameDataService), typeof(PatchService),
        typeof(SceneTransitionService), typeof(EventManagerService), typeof(BaseDialogueScriptService),
        typeof(GameSoundService), typeof(GameUIService), typeof(FxService), typeof(PromotionService),
        typeof(IAPEventService), typeof(AdsService), typeof(AnalyticsService), typeof(AchievementService),
        typeof(DeviceKeyControlService),
    };

    static readonly Type[] Loaders =
    {
        typeof(GameSystemLoader), typeof(UISystemLoader), typeof(Jekyll_UISystemLoader), typeof(ObjectSystemLoader),
        typeof(Jekyll_ObjectSystemLoader), typeof(SceneTransitionSystemLoader), typeof(Jekyll_SceneTransitionSystemLoader),
        typeof(IntroSystemLoader), typeof(DebugSystemLoader), typeof(SaveSystemLoader), typeof(MainMenuSystemLoader),
    };

    /// <summary>Builds the kernel scene and IntroScene; the first frame then boots the kernel.</summary>
    public static void Start(string persistentDataPath = null)
    {
        UnityHost.Reset();
        UnityHost.IsDebugBuild = true;
        Application.platform = RuntimePlatform.Android; // a mobile game: its save file goes under persistentDataPath
        UnityHost.PersistentDataPath = persistentDataPath ?? Path.Combine(AppContext.BaseDirectory, "persistent");
        Directory.CreateDirectory(UnityHost.PersistentDataPath);
        SceneManager.LoadScene("IntroScene");
        new GameObject("IntroScene").AddComponent<uFrame.Kernel.Scene>();

        Kernel = new GameObject("uFrameKernel");
        Kernel.SetActive(false);
        Kernel.AddComponent<uFrameKernel>();
        var loaders = Child(Kernel, "SystemLoaders");
        foreach (var t in Loaders) loaders.AddComponent(t);
        var services = Child(Kernel, "Services");
        foreach (var t in Services) services.AddComponent(t);
        var sound = services.GetComponent<GameSoundService>();
        sound.mixer = new UnityEngine.Audio.AudioMixer();
        sound.snapshotDefault = sound.mixer.FindSnapshot("Default");
        sound.snapshotMute = sound.mixer.FindSnapshot("Mute");
        sound.snapshotOnUI = sound.mixer.FindSnapshot("OnUI");

        var dialogueManager = new GameObject("Dialogue Manager");
        dialogueManager.AddComponent<DialogueSystemController>();
        dialogueManager.AddComponent<ConversationCallback>();

        UnityEngine.Object.DontDestroyOnLoad(Components(new GameObject("Main Camera") { tag = "MainCamera" },
            typeof(Camera), typeof(Skybox), typeof(CameraFilter), typeof(CameraMoveController), typeof(FieldCamControlView)));
        UnityEngine.Object.DontDestroyOnLoad(Components(new GameObject("UICamera") { tag = "UICamera" }, typeof(Camera), typeof(UICameraFilter),
            typeof(CameraFilterPack_Color_Sepia), typeof(CameraFilterPack_Blur_Bloom), typeof(CameraFilterPack_Colors_Adjust_ColorRGB), typeof(UICamControlView)));
        GameUICanvas = new GameObject("GameUICanvas", typeof(RectTransform)) { tag = "GameUICanvas" };
        GameUICanvas.AddComponent<Canvas>();
        UnityEngine.Object.DontDestroyOnLoad(GameUICanvas);
        UnityEngine.Object.DontDestroyOnLoad(new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManagerView>().gameObject);
        UnityEngine.Object.DontDestroyOnLoad(new GameObject("LevelManager").AddComponent<LevelManagerView>().gameObject);
        PlayerPrefab();
        SceneManagementService.SceneContent = SceneRoot;
        new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();

        var intro = new GameObject("IntroRoot", typeof(RectTransform));
        intro.SetActive(false);
        foreach (var logo in new[] { "ImgWelraviaLogo", "ImgWelraviaLogo_CHS", "Headphone" }) Child(intro, "Canvas/PnlIntro/" + logo);
        intro.AddComponent<IntroRootView>().dontDestroyObject = Child(intro, "DontDestroy");
        Popup<PolicyPopupView>("PolicyPopup", "ButtonConfirm", "TermsOfServices/ScrollView/Agree/Toggle", "PrivacyPolicy/ScrollView/Agree/Toggle");
        Popup<GDPRPopupView>("GDPRPopup", "ButtonPolicy", "ButtonAgree", "ButtonDisagree");
        Popup<WarningPopupView>("WarningPopup", "Button");
        Popup<WelraViaGuidePopupView>("GuidePopup", "Button");

        Kernel.SetActive(true);
        intro.SetActive(true);
    }

    /// <summary>Runs frames until the program quits, the condition holds, or the frame budget is spent.</summary>
    public static bool Run(Func<bool> until = null, int maxFrames = 3000) =>
        UnityHost.RunUntil(() => UnityHost.QuitRequested || (until?.Invoke() ?? false), maxFrames);

    /// <summary>What a scene loaded later holds: its uFrame scene root and its root view.</summary>
    public static GameObject SceneRoot(string scene)
    {
        if (scene.StartsWith("Level_")) return LevelRoot(scene);
        switch (scene)
        {
            case "ExperimentJournalScene":
            {
                var root = new GameObject(scene);
                root.AddComponent<uFrame.Kernel.Scene>();
                Child(root, "ExperimentJournalSceneRoot").AddComponent<ExperimentJournalSceneRootView>();
                return root;
            }
            case "ChapterScene":
            {
                var root = new GameObject(scene) { tag = "ChapterScene" };
                root.AddComponent<ChapterScene>();
                var view = Child(root, "ChapterSceneRoot");
                Child(view, "PnlChapterUI").AddComponent<Image>();
                foreach (var panel in new[] { "PnlChapterHeader", "PnlChapterNarration" }) Child(view, "PnlChapterUI/" + panel).AddComponent<CanvasGroup>();
                foreach (var text in new[] { "PnlChapterHeader/TextChapterNum", "PnlChapterHeader/TextChapterName", "PnlChapterNarration/TextChapterNarration" })
                    Child(view, "PnlChapterUI/" + text).AddComponent<TMPro.TextMeshProUGUI>();
                Child(view, "PnlChapterUI/BtnSkip").AddComponent<Button>();
                view.AddComponent<ChapterSceneRootView>();
                return root;
            }
            case "LoadingScene":
            {
                var root = new GameObject(scene);
                root.AddComponent<LoadingScene>();
                var view = Child(root, "LoadingSceneRoot");
                Child(view, "PnlBlackScreenLoading");
                Child(view, "PnlMessageLoading/Hint/ImgWorldIllust").AddComponent<Image>();
                Child(view, "PnlMessageLoading/Hint/TextHint").AddComponent<TMPro.TextMeshProUGUI>();
                Child(view, "PnlMessageLoading/Hint/LoadingBar").AddComponent<Slider>();
                view.AddComponent<LoadingSceneRootView>();
                return root;
            }
            case "MainMenuScene":
            {
                var root = new GameObject(scene);
                root.AddComponent<uFrame.Kernel.Scene>();
                Child(root, "Canvas").AddComponent<Canvas>();
                Screen<MenuScreenView>(Child(root, "Canvas/MenuScreen"),
                    "Background/ImgTitle:Image Background/BtnTapToStart:Button Background/BtnTapToStart/TextTapToStart:Text " +
                    "Background/TextVersion:Text PnlMenu/PnlStickMenu/BtnPlayGame:Button PnlMenu/PnlStickMenu/BtnPlayGame:Image " +
                    "PnlMenu/PnlStickMenu/BtnCredit:Button PnlMenu/PnlStickMenu/BtnBookIntroduction:Button " +
                    "PnlMenu/PnlSideMenu/BtnLanguage:Button PnlMenu/PnlSideMenu/BtnReset:Button " +
                    "PnlMenu/Terms/BtnTermsOfService:Button PnlMenu/Terms/BtnTermsOfService/Text:Text " +
                    "PnlMenu/Terms/BtnPrivacyPolicy:Button PnlMenu/Terms/BtnPrivacyPolicy/Text:Text " +
                    "BookIntroduction/TextIntroduction:Text BookIntroduction/BtnClose:Button")
                    .uiContainer.transform.Find("PnlMenu").gameObject.SetActive(false); // behind the title until the player taps
                Child(root, "Canvas/MainMenuRoot").AddComponent<MainMenuRootView>();
                return root;
            }
        }
        return null;
    }

    /// <summary>A level scene: its root with the (inactive) field, the parents its objects go under and its entrance.</summary>
    static GameObject LevelRoot(string scene)
    {
        var root = new GameObject("_GameSceneRoot") { tag = "LevelScene" };
        var level = root.AddComponent<LevelScene>();
        level.levelField = Child(root, "Field");
        level.levelField.SetActive(false);
        foreach (var f in new[] { "Characters", "Items", "Settings", "Positions/QuestCancels", "Triggers", "Tiles" }) Child(level.levelField, f);
        Child(level.levelField, "Positions/Entrances/Entrance_" + scene.Substring("Level_".Length)).AddComponent<IsoObject>();
        return root;
    }

    /// <summary>The Player prefab as Resources holds it (and the pools take it at boot): its parts, its touch pointer and its body.</summary>
    static void PlayerPrefab()
    {
        UnityHost.AddResource("Prefabs/UI/TouchPointerUI", UnityHost.NewPrefab("TouchPointerUI", typeof(Animator)));
        var player = UnityHost.NewPrefab("Player", typeof(IsoObject), typeof(PolyNav.PolyNavAgent), typeof(Rigidbody2D), typeof(Selector),
            typeof(BasePlayerView), typeof(BasePlayerTouchControllerVC));
        player.tag = "Player";
        Child(player, "BarkUI").AddComponent<PixelCrushers.DialogueSystem.TextMeshPro.TextMeshProBarkUI>();
        var trigger = Child(player, "TriggerBox");
        trigger.tag = "PlayerTriggerBox";
        trigger.AddComponent<BoxCollider2D>().isTrigger = true;
        trigger.AddComponent<BasePlayerTriggerBoxVC>();
        UnityHost.AddResource("Prefabs/Characters/Parents/Player", player);
        var body = UnityHost.NewPrefab("Utterson", typeof(SmoothMoves.BoneAnimation), typeof(SkinnedMeshRenderer), typeof(CharacterAutoAction));
        body.GetComponent<SmoothMoves.BoneAnimation>().mAnimationClips.AddRange(new[]
        {
            new SmoothMoves.AnimationClipSMR { animationName = "Stand_1", wrapMode = WrapMode.Loop },
            new SmoothMoves.AnimationClipSMR { animationName = "Nod_1" },
        });
        UnityHost.AddResource("Prefabs/Characters/Bodies/Utterson", body);
    }

    /// <summary>The player's part: ticks every toggle of the consent pop-up on screen and presses its agree button.</summary>
    public static bool TapShownPopup()
    {
        foreach (var view in UnityEngine.Object.FindObjectsOfType<BaseUIView>())
        {
            if (view.uiContainer == null || !view.uiContainer.activeInHierarchy) continue;
            foreach (var toggle in view.uiContainer.GetComponentsInChildren<Toggle>()) toggle.isOn = true;
            var button = view.uiContainer.GetComponentsInChildren<Button>()
                .FirstOrDefault(b => b.name == "ButtonConfirm" || b.name == "ButtonAgree" || b.name == "Button");
            if (button == null) continue;
            button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            return true;
        }
        return false;
    }

    /// <summary>The player's part on the main menu: taps the title, then presses Play once the menu shows; true when Play was pressed.</summary>
    public static bool TapMainMenu()
    {
        var menu = UnityEngine.Object.FindObjectOfType<MenuScreenView>();
        if (menu == null || !menu.uiContainer.activeSelf) return false;
        bool play = menu.uiContainer.transform.Find("PnlMenu").gameObject.activeSelf;
        var button = menu.uiContainer.transform.Find(play ? "PnlMenu/PnlStickMenu/BtnPlayGame" : "Background/BtnTapToStart");
        if (!button.gameObject.activeInHierarchy) return false;
        button.GetComponent<Button>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        return play;
    }

    /// <summary>A pop-up of the intro scene: its container holds the buttons and toggles its view finds by path.</summary>
    static T Popup<T>(string name, params string[] controls) where T : BaseUIView =>
        Screen<T>(new GameObject(name, typeof(RectTransform)),
            string.Join(" ", controls.Select(c => c + (c.EndsWith("Toggle") ? ":Toggle" : ":Button"))));

    /// <summary>A screen: its container holds the parts ("path:Kind", space-separated) that its view finds by path.</summary>
    static T Screen<T>(GameObject go, string parts) where T : BaseUIView
    {
        go.SetActive(false);
        var container = Child(go, "Container");
        foreach (var part in parts.Split(' '))
        {
            var pathAndKind = part.Split(':');
            var c = Child(container, pathAndKind[0]);
            switch (pathAndKind[1])
            {
                case "Button": c.AddComponent<Button>(); break;
                case "Toggle": c.AddComponent<Toggle>(); break;
                case "Image": c.AddComponent<Image>(); break;
                case "Text": c.AddComponent<TMPro.TextMeshProUGUI>(); break;
            }
        }
        container.SetActive(false);
        var view = go.AddComponent<T>();
        view.uiContainer = container;
        go.SetActive(true);
        return view;
    }

    static GameObject Components(GameObject go, params Type[] components)
    {
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    static GameObject Child(GameObject parent, string path)
    {
        var t = parent.transform;
        foreach (var name in path.Split('/'))
        {
            var next = t.Find(name);
            if (next == null)
            {
                next = new GameObject(name, typeof(RectTransform)).transform;
                next.SetParent(t, false);
            }
            t = next;
        }
        return t.gameObject;
    }
}
