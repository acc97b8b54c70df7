namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Available months of the year.
    /// </summary>
    public enum AdMonth
    {
        /// <summary>
        /// January
        /// </summary>
        JANUARY = 0,

        /// <summary>
        /// Februrary.
        /// </summary>
        FEBRUARY = 1,

        /// <summary>
        /// March.
        /// </summary>
        MARCH = 2,

        /// <summary>
        /// April.
        /// </summary>
        APRIL = 3,

        /// <summary>
        /// May.
        /// </summary>
        MAY = 4,

        /// <summary>
        /// June.
        /// </summary>
        JUNE = 5,

        /// <summary>
        /// July.
        /// </summary>
        JULY = 6,

        /// <summary>
        /// August.
        /// </summary>
        AUGUST = 7,

        /// <summary>
        /// September.
        /// </summary>
        SEPTEMBER = 8,

        /// <summary>
        /// October.
        /// </summary>
        OCTOBER = 9,

        /// <summary>
        /// November.
        /// </summary>
        NOVEMBER = 10,

        /// <summary>
        /// December.
        /// </summary>
        DECEMBER = 11
    }
}
