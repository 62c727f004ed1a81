// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad "plays" for one frame and reports Finished through the callback. Not Unity's code.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }
        public static readonly System.Collections.Generic.List<string> Shown = new System.Collections.Generic.List<string>();
        static Advertisement() => UnityHost.OnReset += () => { isInitialized = isShowing = false; Shown.Clear(); };

        public static void Initialize(string gameId, bool testMode = false) => isInitialized = true;
        public static bool IsReady() => isInitialized && !isShowing;
        public static bool IsReady(string placementId) => IsReady();

        public static void Show(string placementId, ShowOptions options)
        {
            if (!IsReady()) { options?.resultCallback?.Invoke(ShowResult.Failed); return; }
            isShowing = true;
            Shown.Add(placementId ?? "");
            Debug.Log("[Ads stand-in] showing " + (placementId ?? "default placement"));
            Action done = null;
            done = () => { UnityHost.OnUpdate -= done; isShowing = false; options?.resultCallback?.Invoke(ShowResult.Finished); };
            UnityHost.OnUpdate += done;
        }
    }
}
