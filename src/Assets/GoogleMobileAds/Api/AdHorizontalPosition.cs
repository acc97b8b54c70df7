namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The horizontal positions of Ads.
    /// </summary>
    public enum AdHorizontalPosition
    {
        /// <summary>
        /// The ad is horizontally positioned at the center.
        /// </summary>
        CENTER_HORIZONTAL = 0,

        /// <summary>
        /// The ad is horizontally positioned to the left.
        /// </summary>
        LEFT = 1,

        /// <summary>
        /// The ad is horizontally positioned to the right.
        /// </summary>
        RIGHT = 2
    }
}
