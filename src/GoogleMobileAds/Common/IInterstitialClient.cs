using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Client interface for interstitials.
    public interface IInterstitialClient
    {
        #region Google Mobile Ads Interstitial callback handlers

        //// <summary>
        //// This event is raised when an ad is loaded into an interstitial.
        //// </summary>
        event EventHandler<EventArgs> OnAdLoaded;


        //// <summary>
        //// This event is raised when an ad fails to load into an interstitial.
        //// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;


        //// <summary>
        //// This event is raised when an interstitial is opened
        //// </summary>
        event EventHandler<EventArgs> OnAdOpening;


        //// <summary>
        //// This event is raised when the user is about to return
        //// to the application after clicking on the ad.
        //// </summary>
        event EventHandler<EventArgs> OnAdClosed;


        //// <summary>
        //// This event is raised when the ad being presented left the application.
        //// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion


        #region Google Mobile Ads Interstitial client methods

        //// <summary>
        //// Creates an interstitial ad.
        //// </summary>
        void CreateInterstitialAd(string adUnitId);


        //// <summary>
        //// Loads an ad.
        //// </summary>
        void LoadAd(AdRequest request);


        //// <summary>
        //// Checks if interstitial object is loaded.
        //// </summary>
        bool IsLoaded();


        //// <summary>
        //// Shows interstitial
        //// </summary>
        void ShowInterstitial();


        //// <summary>
        //// Destroy the ad
        //// </summary>
        void DestroyInterstitial();
        #endregion
    }
}
