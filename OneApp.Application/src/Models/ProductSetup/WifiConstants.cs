namespace OneApp.Application.Models.ProductSetup;

/// <summary>
/// Defines constant values used for Wi-Fi setup and identification.
/// </summary>
public static class WifiConstants
{
    /// <summary>
    /// Key used to store the Wi-Fi password in temporary storage.
    /// </summary>
    public const string StorePasswordKey = "WifiStorePassword";

    /// <summary>
    /// Key used to store the Wi-Fi SSID in temporary storage.
    /// </summary>
    public const string StoreWifiSsidKey = "StoreWifiSsid";
}
