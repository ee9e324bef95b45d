// Stand-in for the Google Mobile Ads plug-in: no ad network; a request loads at once, and showing,
// hiding and destroying an ad each log a line, so a run shows what a player would see.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }
        public void Show() => Debug.Log("[Google ads] banner shown");
        public void Hide() => Debug.Log("[Google ads] banner hidden");
        public void Destroy() => Debug.Log("[Google ads] banner destroyed");
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Debug.Log("[Google ads] interstitial shown");
        }

        public void Destroy()
        {
            loaded = false;
            Debug.Log("[Google ads] interstitial destroyed");
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
