using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Client interface for loading ads.
    public interface IAdLoaderClient
    {
        #region Google Ad Loader callback

        //// <summary>
        //// This event is raised when an ad loader has failed to load an ad.
        //// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        //// <summary>
        //// This event is raised when an ad loader has loaded a custom native ad.
        //// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        #endregion

        #region Google Ad Loader methods
        /// <summary>
        /// Results arrive through the two events above, so subscribe before calling.
        /// </summary>
        void LoadAd(AdRequest request);
        #endregion
    }
}
