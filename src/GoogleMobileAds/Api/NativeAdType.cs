namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents all ad types supported by Google Mobile Ads
    /// Native Express. A valid ad type must be passed when registering
    /// an <c>IAdLoaderClient</c> with an AdLoader.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Represents a custom template type for native express.
        /// </summary>
        CustomTemplate
    }
}
