namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The style of Native Ad Mockup.
    /// </summary>
    public enum AdMockupStyle
    {
        /// <summary>
        /// A dark style Native Ad Mockup.
        /// </summary>
        DARK = 0,

        /// <summary>
        /// A light style Native Ad Mockup.
        /// </summary>
        LIGHT = 1
    }
}
