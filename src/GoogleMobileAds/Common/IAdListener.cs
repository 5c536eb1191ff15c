namespace GoogleMobileAds.Common
{
    // A listener for ad events generated from the native layer.
    internal interface IAdListener
    {
        /// <summary>
        /// Each method raises one ad event that the native layer reports.
        /// </summary>
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
