#region

using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    // An interface for the native layer that is responsible for 
    // managing interstitial ads and forwarding the resulting ad events.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// The ad unit id is set here, and every later call acts on that interstitial.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Lets the caller check whether an ad has loaded before calling ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        /// <summary>
        /// Supplies the listener and the Google Play key used for purchases started from this ad.
        /// </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
