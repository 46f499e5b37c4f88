// Stand-in for the ad services: the Google Mobile Ads SDK, Chartboost and Unity Ads. No network is
// reached: each request, cache call and release is printed, no ad is ever ready unless a test's own
// call sets ReadyForTest, and showing one prints it.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { TopLeft }

    public class AdSize
    {
        /// <summary>
        /// Banner here is an empty size with no width or height, unlike the SDK's AdSize.Banner,
        /// which is 320 by 50.
        /// </summary>
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string id;
        readonly AdPosition position;
        /// <summary>
        /// The adSize argument is ignored in this stub, whereas the SDK sizes the banner by it.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { id = adUnitId; this.position = position; }
        public void LoadAd(AdRequest request) => Console.WriteLine($"AdMob: banner {id} requested at {position}");
        public void Destroy() => Console.WriteLine($"AdMob: banner {id} destroyed");
    }

    public class InterstitialAd
    {
        public static bool ReadyForTest;
        readonly string id;
        bool requested;
        public InterstitialAd(string adUnitId) => id = adUnitId;
        public void LoadAd(AdRequest request) { requested = true; Console.WriteLine($"AdMob: interstitial {id} requested"); }
        public bool IsLoaded() => requested && ReadyForTest;
        public void Show() => Console.WriteLine($"AdMob: interstitial {id} shown");
        public void Destroy() => Console.WriteLine($"AdMob: interstitial {id} destroyed");
    }
}

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        public static bool ReadyForTest;
        static bool cached;
        public static void cacheInterstitial(CBLocation location) { cached = true; Console.WriteLine($"Chartboost: interstitial cached at {location}"); }
        public static bool hasInterstitial(CBLocation location) => cached && ReadyForTest;
        public static void showInterstitial(CBLocation location) => Console.WriteLine($"Chartboost: interstitial shown at {location}");
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool ReadyForTest;
        public static bool IsReady() => ReadyForTest;
        public static void Show() => Console.WriteLine("Unity Ads: ad shown");
    }
}
