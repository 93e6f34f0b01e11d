using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{

    // Defines an ad loader interface to wrap an IAdLoader.
    public interface IAdLoaderClient
    {
        // Raised when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a Custom Native Template ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads a native ad.
        void LoadAd(AdRequest request);
    }
}
