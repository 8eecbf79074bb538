/*
 * Internal banner contract: CreateBannerView takes the ad unit id, size and position, while the
 * remaining members take at most a request and return nothing.
 */
namespace GoogleMobileAds.Common
{
    interface IGoogleMobileAdsBannerClient
    {
        //  Manage the banner's visibility
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, GoogleMobileAds.Api.AdPosition position);
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
