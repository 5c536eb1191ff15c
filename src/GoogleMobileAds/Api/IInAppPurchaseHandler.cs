namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     The callback handler interface for reporting the result of in-app purchases initiated by
    ///     Google Mobile Ads SDK during the mediation process.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        ///     Gets the key of the Google Play developer account.
        /// </summary>
        string AndroidPublicKey { get; }

        /// <summary>
        ///     Notify the handler of the in-app purchase result.
        /// </summary>
        /// <param name="result">The purchase result.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        ///     Checks whether the purchase item is valid.
        /// </summary>
        /// <returns>
        ///     <c>true</c>, if the purchase is valid <c>false</c> if the purchase is invalid.
        /// </returns>
        /// <param name="sku">The sku of the purchase item.</param>
        bool IsValidPurchase(string sku);
    }
}
