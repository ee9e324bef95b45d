/*
 * Wraps Google Mobile Ads. Awake initializes the SDK, Start requests one top banner and one
 * interstitial, and the public methods show, hide or destroy them. Each ad is requested only once
 * here, so after Destroy this class cannot show it again.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class GoogleAdsScript : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;

    /// <summary>
    /// Awake runs before Start, so the SDK is initialized before either request is made.
    /// </summary>
    public void Awake()
    {
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
    }

    void Start()
    {
        this.Request_Banner();
        this.Request_Interstitial();
    }

    private void Request_Banner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        bannerView = new BannerView(adUnitId , AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void Display_Ads_Banner()
    {
        bannerView.Show();
    }

    public void Hide_Ads_Banner()
    {
        bannerView.Hide();
    }

    public void Destroy_Ads_Banner()
    {
        bannerView.Destroy();
    }

    private void Request_Interstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void Display_Ads_Interstitial()
    {
        // An interstitial still loading is skipped rather than queued, so a call made too early
        // shows nothing.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }
    public void Destroy_Ads_Interstitial()
    {
        this.interstitial.Destroy();
    }
}
