// Stand-in for the Unity Ads service: plain, in-process; ads are only logged and always finish.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult
{
    Failed,
    Skipped,
    Finished
}

public class ShowOptions
{
    public Action<ShowResult> resultCallback;
}

// The initialized flag and the banner state are dropped on Engine.Resetting.
public static class Advertisement
{
    public static bool isInitialized { get; private set; }

    static Advertisement()
    {
        Engine.Resetting += () =>
        {
            isInitialized = false;
            Banner.Reset();
        };
    }

    public static void Initialize(string gameId, bool testMode)
    {
        isInitialized = true;
        Debug.Log("Ads initialized: " + gameId + (testMode ? " (test mode)" : ""));
    }

    public static bool IsReady(string placementId)
    {
        return isInitialized;
    }

    public static void Show(string placementId, ShowOptions options)
    {
        Debug.Log("Ad shown: " + placementId);
        if (options != null && options.resultCallback != null)
        {
            // Reports Finished at once and shows no ad; Unity Ads calls back only after the ad
            // closes, and may report Skipped or Failed.
            options.resultCallback(ShowResult.Finished);
        }
    }

    public static class Banner
    {
        public static bool showing { get; private set; }

        public static void Show(string placement)
        {
            showing = true;
            Debug.Log("Banner shown: " + placement);
        }

        public static void Hide()
        {
            showing = false;
            Debug.Log("Banner hidden");
        }

        internal static void Reset()
        {
            showing = false;
        }
    }
}
