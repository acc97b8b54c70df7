namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Available banner ad sizes. Sizes are in density independent pixels (dp).
    /// </summary>
    public enum AdSize
    {
        /// <summary>
        /// Mobile Marketing Association (MMA) banner ad size (320x50 density-independent
        /// pixels).
        /// </summary>
        BANNER = 0, // 320x50 Mobile Marketing Association size.

        /// <summary>
        /// Interactive Advertising Bureau (IAB) medium rectangle ad size
        /// (300x250 density-independent pixels).
        /// </summary>
        IAB_MRECT = 1, // 300x250 IAB recommended size.

        /// <summary>
        /// Interactive Advertising Bureau (IAB) full-size banner ad size (468x60
        /// density-independent pixels).
        /// </summary>
        IAB_BANNER = 2, // 468x60 IAB recommended size.

        /// <summary>
        /// Interactive Advertising Bureau (IAB) leaderboard ad size (728x90
        /// density-independent pixels).
        /// </summary>
        IAB_LEADERBOARD = 3, // 728x90 IAB recommended size.

        /// <summary>
        /// Full-width banner with height variable to device type.
        /// </summary>
        SMART_BANNER = 4 // Screen width x variable height banner.
    }
}
