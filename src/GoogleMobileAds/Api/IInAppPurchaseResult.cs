namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Represents the result of an in-app purchase initiated by the Google Mobile Ad.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        ///     Gets the product identifier of the product associated with in-app  purchase result.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        ///     Completes the purchase and finishes the in-app purchase flow.
        /// </summary>
        void FinishPurchase();
    }
}
