namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The vertical positions of Ads.
    /// </summary>
    public enum AdVerticalPosition
    {
        /// <summary>
        /// The ad is vertically positioned at the center.
        /// </summary>
        CENTER_VERTICAL = 0,

        /// <summary>
        /// The ad is vertically positioned at the top.
        /// </summary>
        TOP = 1,

        /// <summary>
        /// The ad is vertically positioned at the bottom.
        /// </summary>
        BOTTOM = 2
    }
}
