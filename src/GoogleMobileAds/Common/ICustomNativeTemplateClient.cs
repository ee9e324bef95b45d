using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Wraps one loaded custom template ad. Keys for the image, text and click calls are asset
    /// names.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// Returns the template id.
        string GetTemplateId();

        /// Returns the image associated with the passed-in key as a byte[].
        byte[] GetImageByteArray(string key);

        /// Returns a List of all the other availableAssetNames.
        List<string> GetAvailableAssetNames();

        /// Returns the String value corresponding to the given key in the mapping.
        string GetText(string key);

        /// Performs a user click action on the ad asset.
        void PerformClick(string assetName);

        /// Informs the Native SDK that an impression has occurred.
        void RecordImpression();
    }
}
