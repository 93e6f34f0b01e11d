namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A container for all of the native ad asset view types currently
    /// supported in the Google Mobile Ads SDK.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Only custom template native ads are supported.
        /// </summary>
        CustomTemplate
    }
}
