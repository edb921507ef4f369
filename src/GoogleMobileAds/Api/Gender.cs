namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// User's gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// User is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// User is female.
        /// </summary>
        Female = 2
    }
} //namespace GoogleMobileAds.Api
