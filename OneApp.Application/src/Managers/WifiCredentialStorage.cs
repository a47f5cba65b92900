/*
 * Keeps one Wi-Fi password per network in the secured data provider, each under its own entry
 * named "WiFiAuth-" plus the SSID, or plain "WiFiAuth" when the network or its SSID is null. Each
 * entry holds a one-item dictionary whose key is the SSID, or "WiFiAuth" when there is none.
 * Storing writes that dictionary, reading loads it and looks up the same key, and clearing deletes
 * the entry. Save failures are logged and swallowed, so callers cannot tell whether a store
 * succeeded.
 */
using System;
using System.Collections.Generic;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Interfaces.Providers;
using OneApp.Logging;

namespace OneApp.Application.Managers
{
    /// <summary>
    /// Manager class for the Wi-Fi credential storage (do not confuse with the Secured Data Provider).
    /// </summary>
    public class WifiCredentialStorage : IWifiCredentialStorage
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WifiCredentialStorage));

        /// <summary>
        /// Serves both as the prefix of entry names and as the dictionary key and entry name used
        /// when no SSID is available.
        /// </summary>
        private const string WiFiAuth = "WiFiAuth";
        private readonly ISecuredDataProvider _securedDataProvider;

        /// <summary>
        /// Constructs a wifi credentials storage object
        /// </summary>
        /// <param name="securedDataProvider">Secured data provider instance</param>
        public WifiCredentialStorage(ISecuredDataProvider securedDataProvider)
        {
            _securedDataProvider = securedDataProvider;
        }

        /// <inheritdoc />
        public string GetWifiCredentials(IWirelessNetwork wirelessNetwork)
        {
            var authInfos = LookUpWifiCredentialsInStorage(wirelessNetwork);
            // A missing entry becomes an empty dictionary in the lookup, so an unknown network
            // yields null here rather than an exception.
            return authInfos.TryGetValue(wirelessNetwork?.Ssid ?? WiFiAuth, out var password) ? password : null;
        }

        /// <inheritdoc />
        public void StoreWifiCredentials(IWirelessNetwork selectedWifi, string password)
        {
            var name = GetSecuredDataProviderName(selectedWifi);
            // Saves a fresh single-item dictionary, which replaces whatever the entry held before
            // instead of merging with it.
            StoreToSecuredDataProvider(name, new Dictionary<string, string> { { selectedWifi?.Ssid ?? WiFiAuth, password } });
        }

        /// <inheritdoc />
        public void ClearWifiCredentials(IWirelessNetwork selectedWifi)
        {
            var name = GetSecuredDataProviderName(selectedWifi);
            _securedDataProvider.Delete(name);
        }

        private Dictionary<string, string> LookUpWifiCredentialsInStorage(IWirelessNetwork selectedWifiNetwork)
        {
            var name = GetSecuredDataProviderName(selectedWifiNetwork);
            // Falls back to an empty dictionary when the provider returns null, so callers can
            // look up keys without a null check.
            return _securedDataProvider.Load<Dictionary<string, string>>(name) ?? new Dictionary<string, string>();
        }

        private void StoreToSecuredDataProvider(string providerName, IDictionary<string, string> data)
        {
            try
            {
                _securedDataProvider.Save(providerName, data);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so a failed save leaves any earlier value in
                // place and the caller continues as if it succeeded.
                _logger.Error(ex, $"Failed to store in secured data provider. Provider {providerName}");
            }
        }

        private string GetSecuredDataProviderName(IWirelessNetwork selectedWifiNetwork)
        {
            // Example: SSID "Home" gives "WiFiAuth-Home"; a null network or null SSID gives
            // "WiFiAuth".
            return selectedWifiNetwork?.Ssid != null ? $"{WiFiAuth}-{selectedWifiNetwork.Ssid}" : WiFiAuth;
        }
    }
}
