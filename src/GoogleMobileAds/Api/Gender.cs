namespace GoogleMobileAds.Api
{
    /// <summary>
    /// User provided gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is used when no gender is given.
        /// </summary>
        Unknown, Male, Female
    }
}
