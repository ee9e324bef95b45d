// Stand-in for the Unity Ads plug-in: no ad network; a shown ad "plays" for a second of real time,
// then its result comes back on the game's thread.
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
        static bool initialized;

        public static void Initialize(string gameId) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[Unity ads] " + placementId + " shown");
            Engine.After(1, () => options.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}
