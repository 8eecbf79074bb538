// Stand-in for the Google Mobile Ads plug-in's API that Admob_Script calls. BannerView and
// InterstitialAd drive the ad network through the project's client interfaces and hear back
// through IAdListener; the network here is StandInAdClient.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    // The stand-in network serves no targeted ads, so a request carries no targeting.
    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// Each builder call here drops its argument, and Build gives an empty request, unlike
            /// the plug-in's builder, which keeps test devices, keywords and extras for the ad
            /// network.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;

            public Builder AddKeyword(string keyword) => this;

            public Builder SetGender(Gender gender) => this;

            public Builder SetBirthday(DateTime birthday) => this;

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;

            public Builder AddExtra(string key, string value) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    // The ad lifecycle events that BannerView and InterstitialAd raise when the network calls back.
    public abstract class AdEvents : IAdListener
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;

        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        void IAdListener.FireAdLoaded() => AdLoaded?.Invoke(this, EventArgs.Empty);

        void IAdListener.FireAdFailedToLoad(string message) => AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message });

        void IAdListener.FireAdOpened() => AdOpened?.Invoke(this, EventArgs.Empty);

        void IAdListener.FireAdClosing() => AdClosing?.Invoke(this, EventArgs.Empty);

        void IAdListener.FireAdClosed() => AdClosed?.Invoke(this, EventArgs.Empty);

        void IAdListener.FireAdLeftApplication() => AdLeftApplication?.Invoke(this, EventArgs.Empty);
    }

    public class BannerView : AdEvents
    {
        readonly IGoogleMobileAdsBannerClient client;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new StandInAdClient(this);
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request) => client.LoadAd(request);

        public void Show() => client.ShowBannerView();

        public void Hide() => client.HideBannerView();

        public void Destroy() => client.DestroyBannerView();
    }

    public class InterstitialAd : AdEvents
    {
        readonly IGoogleMobileAdsInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            client = new StandInAdClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request) => client.LoadAd(request);

        public bool IsLoaded() => client.IsLoaded();

        public void Show() => client.ShowInterstitial();
    }
}
