/*
 * Creates and loads one banner, shown at the bottom of the screen, and one interstitial, each only
 * when its Request method is called. Load failures of either are only logged. The interstitial can
 * be shown only after RequestInterstitial has run and its load has finished.
 */
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests and shows the start menu's banner and interstitial ads.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public BannerView bannerView;
    public InterstitialAd interstitial;

    private string bannerId = "banner-ad-unit";
    private string interstitialId = "interstitial-ad-unit";

    public void RequestBanner()
    {
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        // If this is called before RequestInterstitial, or before the load completes, it only logs
        // and shows nothing.
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            Debug.Log("Interstitial is not ready yet");
        }
    }

    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Ad failed to load: " + args.Message);
    }
}
