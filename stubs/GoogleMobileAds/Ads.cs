// Stand-in for the Google Mobile Ads SDK: no network and nothing shown. Loads succeed at once
// through StandInAdClient, which implements the game's IBannerClient and IInterstitialClient, and
// every call is logged.
using System;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            /// <summary>
            /// The builder takes no options here; the SDK's builder also accepts settings such as
            /// keywords before Build.
            /// </summary>
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        readonly IBannerClient client = new StandInAdClient();
        public event EventHandler<EventArgs> OnAdLoaded { add => client.OnAdLoaded += value; remove => client.OnAdLoaded -= value; }
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add => client.OnAdFailedToLoad += value; remove => client.OnAdFailedToLoad -= value; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => client.CreateBannerView(adUnitId, adSize, position);
        public void LoadAd(AdRequest request) => client.LoadAd(request);
        public void Destroy() => client.DestroyBannerView();
    }

    public class InterstitialAd
    {
        readonly IInterstitialClient client = new StandInAdClient();
        public event EventHandler<EventArgs> OnAdLoaded { add => client.OnAdLoaded += value; remove => client.OnAdLoaded -= value; }
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add => client.OnAdFailedToLoad += value; remove => client.OnAdFailedToLoad -= value; }

        public InterstitialAd(string adUnitId) => client.CreateInterstitialAd(adUnitId);
        public void LoadAd(AdRequest request) => client.LoadAd(request);
        public bool IsLoaded() => client.IsLoaded();
        public void Show() => client.ShowInterstitial();
        public void Destroy() => client.DestroyInterstitial();
    }
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>Stand-in ad client: every load succeeds, every call is logged.</summary>
    public class StandInAdClient : IBannerClient, IInterstitialClient
    {
        string kind, unit;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) => Create("banner", adUnitId);
        public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y) => Create("banner", adUnitId);
        public void CreateInterstitialAd(string adUnitId) => Create("interstitial", adUnitId);
        void Create(string what, string adUnitId) { kind = what; unit = adUnitId; Debug.Log("Ads: " + kind + " requested (" + unit + ")"); }

        public void LoadAd(AdRequest request)
        {
            // No load ever fails here, so OnAdFailedToLoad is never raised and the failure
            // handlers never run, unlike the SDK, which raises it when no ad is served.
            loaded = true;
            Debug.Log("Ads: " + kind + " loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public bool IsLoaded() => loaded;
        public void ShowBannerView() => Debug.Log("Ads: banner shown");
        public void HideBannerView() => Debug.Log("Ads: banner hidden");
        public void DestroyBannerView() => Debug.Log("Ads: banner destroyed");
        /// <summary>
        /// Showing raises only OnAdOpening; OnAdClosed and OnAdLeavingApplication are never raised
        /// here, while the SDK raises OnAdClosed when the player dismisses the ad.
        /// </summary>
        public void ShowInterstitial()
        {
            Debug.Log("Ads: interstitial shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }
        public void DestroyInterstitial() => Debug.Log("Ads: interstitial destroyed");
    }
}
