using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Client interface for native express ads.
    public interface INativeExpressAdClient
    {
        #region Google Mobile Ads Native Express Ad callback handlers

        //// <summary>
        //// This event is raised when an ad is loaded into the AdView.
        //// </summary>
        event EventHandler<EventArgs> OnAdLoaded;


        //// <summary>
        //// This event is raised when an ad is failed to load into the AdView.
        //// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;


        //// <summary>
        //// This event is raised when an AdView is opened
        //// </summary>
        event EventHandler<EventArgs> OnAdOpening;


        //// <summary>
        //// This event is raised when the user is about to return
        //// to the application after touching the Native Ad View
        //// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        //// <summary>
        //// This event is raised when the ad being presented left the application.
        //// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;
        #endregion


        #region Google Mobile Ads Native Express Ad client methods

        //// <summary>
        //// Creates an instance of Native Express Ad View.
        //// </summary>
        void CreateNativeExpressAdView(
            string adUnitId,
            AdSize adSize,
            AdPosition position);

        //// <summary>
        //// Creates an instance of Native Express Ad View.
        //// </summary>
        void CreateNativeExpressAdView(
            string adUnitId,
            AdSize adSize,
            int x,
            int y);

        //// <summary>
        //// Loads an ad.
        //// </summary>
        void LoadAd(AdRequest request);

        //// <summary>
        //// Displays the Native Express Ad View.
        //// </summary>
        void ShowNativeExpressAdView();

        //// <summary>
        //// Hides the Native Express Ad View.
        //// </summary>
        void HideNativeExpressAdView();

        //// <summary>
        //// Destroys the Native Express Ad View.
        //// </summary>
        void DestroyNativeExpressAdView();
        #endregion
    }
}
