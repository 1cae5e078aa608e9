// Stand-in for Unity Ads (UnityEngine.Advertisements): initialisation (automatic on first use, as the
// Services setting "initialize on startup" does, or by Initialize), readiness and showing a placement.
// Show plays nothing: it records the placement and answers nextResult (Finished unless a test sets another).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // The Services setting: when on, the SDK initialises itself the first time it is used.
        // A test turns it off to see the game wait for ads that never become ready.
        public static bool initializeOnStartup = true;
        // What the next shown ads answer; a test sets Skipped or Failed.
        public static ShowResult nextResult = ShowResult.Finished;
        // Every placement shown, in order.
        public static readonly List<string> shownPlacements = new List<string>();

        public static string gameId;
        public static bool testMode;
        static bool initialized;

        public static bool isInitialized
        {
            get
            {
                startUp();
                return initialized;
            }
        }

        public static void Initialize(string gameId)
        {
            Initialize(gameId, false);
        }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            initialized = true;
            Debug.Log("Unity Ads initialized" + (gameId != null ? " with game id " + gameId : ""));
        }

        // Every placement is ready once the SDK is initialised.
        public static bool IsReady()
        {
            return isInitialized;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? nextResult : ShowResult.Failed;
            if (result != ShowResult.Failed) shownPlacements.Add(placementId);
            Debug.Log("Unity Ads: " + placementId + " " + result);
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }

        static void startUp()
        {
            if (!initialized && initializeOnStartup) Initialize(null);
        }
    }
}
