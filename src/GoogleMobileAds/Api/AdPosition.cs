using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Values to pass to AdView (or to RequestBuilder.SetPosition) specifying where you want your
    /// BannerView to appear on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Screen anchor for a banner; Center places it in the middle of the screen.
        /// </summary>
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center
    }
}
