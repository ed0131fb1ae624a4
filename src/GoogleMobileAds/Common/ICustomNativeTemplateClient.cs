using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Client interface for custom native templates.
    public interface ICustomNativeTemplateClient
    {
        //// <summary>
        //// Returns the corresponding ID for the template this object was created with.
        //// </summary>
        string GetTemplateId();

        //// <summary>
        //// Returns the image asset of the corresponding key as a byte array.
        //// </summary>
        byte[] GetImageByteArray(string key);


        //// <summary>
        //// Returns the names of the assets this object supports.
        //// </summary>
        List<string> GetAvailableAssetNames();

        //// <summary>
        //// Returns the text asset of the corresponding key.
        //// </summary>
        string GetText(string key);

        //// <summary>
        //// Performs a click for the corresponding asset.
        //// </summary>
        void PerformClick(string assetName);

        //// <summary>
        //// Tell the SDK that the ad has rendered successfully
        //// </summary>
        void RecordImpression();
    }
}
