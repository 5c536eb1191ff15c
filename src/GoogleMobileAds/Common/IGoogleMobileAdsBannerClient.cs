#region

using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    // An interface for the native layer that is responsible for 
    // managing banner ads and forwarding the resulting ad events.
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// The size and screen position are set at creation, before LoadAd.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        /// <summary>
        /// Hiding keeps the banner, and only DestroyBannerView releases it.
        /// </summary>
        void HideBannerView();

        void DestroyBannerView();
    }
}
