// Stand-ins for the ad services: UnityEngine.Advertisements and ChartboostSDK. Not the services: no
// ad is fetched or shown; an ad is always ready and a shown ad reports Finished, and an interstitial
// is there once cached and used up when shown.
using System;
using StandIn;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() { return true; }
        public static bool IsReady(string placementId) { return true; }
        public static void Show() { Debug.Log("Ad shown"); }
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static bool cached;
        static Chartboost() { Host.ResetStatics += () => cached = false; }
        public static void setAutoCacheAds(bool autoCacheAds) { }
        public static void cacheInterstitial(CBLocation location) { cached = true; }
        public static bool hasInterstitial(CBLocation location) { return cached; }
        public static void showInterstitial(CBLocation location) { cached = false; UnityEngine.Debug.Log("Interstitial shown"); }
    }
}
