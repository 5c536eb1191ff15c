namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Passed to the ad clients; nothing in the program creates one.
    /// </summary>
    public class AdRequest
    {
    }
}
