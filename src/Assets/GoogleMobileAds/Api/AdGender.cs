namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Available genders for targeting Ads.
    /// </summary>
    public enum AdGender
    {
        /// <summary>
        /// Unspecified gender target.
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// Male gender target.
        /// </summary>
        MALE = 1,

        /// <summary>
        /// Female gender target.
        /// </summary>
        FEMALE = 2
    }
}
