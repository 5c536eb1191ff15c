#region

using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    // A listener for in-app purchase events generated from the native layer.
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Passes on a purchase result that comes from the native layer.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Reports whether the given sku counts as a valid purchase.
        /// </summary>
        bool FireIsValidPurchase(string sku);
    }
}
