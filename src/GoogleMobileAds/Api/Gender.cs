namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum for describing an ad user's gender. Used with
    /// <see cref="AdRequest.Builder.SetGender"/>.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female
    }
}
