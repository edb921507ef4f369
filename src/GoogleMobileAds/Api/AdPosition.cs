namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the locations an ad can be displayed at.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top center.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Bottom center.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Top left.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Top right.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Bottom left.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Bottom right.
        /// </summary>
        BottomRight = 5
    }
} //namespace GoogleMobileAds.Api
