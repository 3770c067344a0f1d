// Stand-in for the NewAdmob ad plug-in: no network; an interstitial is loaded once
// InterstitialStart was called and until one is shown, and showing prints what is shown.
using UnityEngine;

namespace NewAdmob
{
    public static class Admob
    {
        static bool loaded;

        public static class Interstitial
        {
            public static bool IsLoaded() => loaded;
        }

        public static void BannerStart(string id) => Debug.Log("[ad] banner " + id);
        public static void InterstitialStart(string id) => loaded = true;
        public static void ShowInterstitial() => Show("[ad] interstitial");
        public static void ShowExitInterstitial() => Show("[ad] exit interstitial");

        static void Show(string ad)
        {
            if (loaded)
                Debug.Log(ad);
            loaded = false;
        }
    }
}
