namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The orientation of a given media.
    /// </summary>
    public enum AdOrientation
    {
        /// <summary>
        /// A horizontal orientation (wider than tall).
        /// </summary>
        HORIZONTAL = 0,

        /// <summary>
        /// A vertical orientation (taller than wide).
        /// </summary>
        VERTICAL = 1
    }
}
