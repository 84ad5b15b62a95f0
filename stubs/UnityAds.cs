// Stand-in for the Unity Ads service (UnityEngine.Advertisements): it fetches and shows no ad. It is
// supported here and ready once initialised; Show prints the placement and calls back at once with
// result, Finished unless a test's own call set another.
using System;

namespace UnityEngine.Advertisements
{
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

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Console.WriteLine("Ads initialised for " + gameId + (testMode ? " in test mode" : ""));
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Ad " + placementId + " shown: " + result);
            options.resultCallback(result);
        }
    }
}
