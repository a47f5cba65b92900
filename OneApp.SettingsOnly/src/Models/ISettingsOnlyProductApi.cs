/*
 * Defines the device calls for settings-only products: reading product info, listing Wi-Fi
 * networks and profiles, configuring Wi-Fi, and renaming.
 */
namespace OneApp.SettingsOnly.Models;
public interface ISettingsOnlyProductApi
{
    Task<SettingsOnlyProductInfo> GetProductInfoAsync();
    Task<List<SettingsOnlyWifiNetwork>> GetWifiListAsync(int retries = 0);
    Task<List<string>> GetWifiProfilesListAsync(int retries = 0);
    Task<bool> ConfigureWifiNetworkAsync(string ssid, string passphrase, string encryption);
    Task SetFriendlyNameAsync(string newName);
}
