namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Gender used to pass as a targeting information.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        ///     Gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        ///     Gender is male.
        /// </summary>
        Male,

        /// <summary>
        ///     Gender is female.
        /// </summary>
        Female
    }
}
