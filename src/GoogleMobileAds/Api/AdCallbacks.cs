/*
 * Declares ad enums for gender, screen position and native ad type, and a client interface that
 * loads a custom native ad and reports the outcome through events.
 */
using System;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        /// <summary>
        /// Values continue from Unknown, so Male is 1 and Female is 2.
        /// </summary>
        Male,
        Female
    }

    public enum AdPosition
    {
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}

namespace GoogleMobileAds.Common
{
    /// Client callback interface for loading a custom native ad.
    public interface IAdLoaderClient
    {
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
