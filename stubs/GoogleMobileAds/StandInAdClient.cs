// Stand-in for the ad network: no ads are fetched. A load is answered with loaded; create, show,
// hide and destroy print a line each, so a run shows what the ad did.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    class StandInAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        readonly IAdListener listener;
        bool loaded;

        public StandInAdClient(IAdListener listener) => this.listener = listener;

        static void Say(string what) => Console.WriteLine("Ad network: " + what);

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) => Say($"banner {adSize.Width}x{adSize.Height} created at the {position} for {adUnitId}");

        public void CreateInterstitialAd(string adUnitId) => Say("interstitial created for " + adUnitId);

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            listener.FireAdLoaded();
        }

        public bool IsLoaded() => loaded;

        public void ShowBannerView() => Say("banner shown");

        public void HideBannerView() => Say("banner hidden");

        public void DestroyBannerView() => Say("banner destroyed");

        public void ShowInterstitial() => Say("interstitial shown");

        public void DestroyInterstitial() => Say("interstitial destroyed");
    }
}
