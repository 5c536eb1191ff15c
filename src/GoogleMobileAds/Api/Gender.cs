#region


#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Gender used to pass as a targеting information.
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
