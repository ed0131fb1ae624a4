using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Client interface for banners.
    public interface IBannerClient
    {
        #region Google Mobile Ads Banner callback handlers

        //// <summary>
        //// This event is raised when an ad is loaded into BannerView.
        //// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        //// <summary>
        //// This event is raised when an ad fails to load into BannerView.
        //// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        //// <summary>
        //// This event is raised when an ad is opened
        //// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        //// <summary>
        //// This event is raised when the user is about to return
        //// to the application after touching the ad.
        //// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        //// <summary>
        //// This event is raised when the ad being presented left the application.
        //// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion


        #region Google Mobile Ads client methods

        //// <summary>
        //// Creates a banner view.
        //// </summary>
        void CreateBannerView(
            string adUnitId,
            AdSize adSize,
            AdPosition position);

        //// <summary>
        //// Creates a banner view.
        //// </summary>
        void CreateBannerView(
            string adUnitId,
            AdSize adSize,
            int x,
            int y);

        //// <summary>
        //// Loads an ad.
        //// </summary>
        void LoadAd(AdRequest request);

        //// <summary>
        //// Displays the banner.
        //// </summary>
        void ShowBannerView();

        //// <summary>
        //// Hides the banner.
        //// </summary>
        void HideBannerView();

        //// <summary>
        //// Destroys the banner.
        //// </summary>
        void DestroyBannerView();
        #endregion
    }
}
