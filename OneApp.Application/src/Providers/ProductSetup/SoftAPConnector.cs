/*
 * Detects whether the phone has moved to a different Wi-Fi network and whether a product's network
 * matches the phone's current one. It reads both from the injected network adapter on every call
 * and caches nothing. Waiting polls the adapter's BSSID once a second for up to 30 checks,
 * comparing it with the network info captured before the switch. The SSID match first answers from
 * permission and SSID availability, then compares names.
 */
using System.Threading.Tasks;
using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.ProductSetup;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Providers.ProductSetup
{
    public class SoftAPConnector : ISoftAPConnector
    {
        /// <summary>
        /// Together with the 1000 ms delay, this caps the wait at 30 checks, about 30 seconds plus
        /// the time each check takes.
        /// </summary>
        private const int MaxTimesToWaitForWifiSSIDChanges = 30;
        private const int WaitForWifiChangeMinimumDelay = 1000;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SoftAPConnector));
        private readonly INetworkPlatformAdapter _networkAdapter;

        public SoftAPConnector(INetworkPlatformAdapter networkAdapter)
        {
            _networkAdapter = networkAdapter;
        }

        public string PhoneWifiSsid => _networkAdapter.NetworkInfo?.Ssid;

        /// <summary>
        /// Returns true as soon as a non-blank BSSID different from the initial one appears, or
        /// false after all 30 checks fail. The argument must be the network info captured before
        /// the phone's Wi-Fi was expected to change.
        /// </summary>
        public async Task<bool> WaitForPhoneWiFiToChangeAsync(WifiNetworkInfo initialWirelessNetwork)
        {
            var wifiChange = await StartComparingWiFiAsync(initialWirelessNetwork);
            if (!wifiChange.WiFiChanged)
            {
                return false;
            }

            return true;
        }

        public bool DoesWirelessNetworkMatchPhoneNetwork(IWirelessNetwork wirelessNetwork, bool acceptNoSsid = true)
        {
            if (wirelessNetwork != null)
            {
                wirelessNetwork.ThrowIfParameterIsNull(nameof(wirelessNetwork));
            }

            // Without location permission no SSID can be read, so the result is simply
            // acceptNoSsid: true lets setup proceed, false treats it as a mismatch.
            if (_networkAdapter.NetworkInfo == WifiNetworkInfo.NoPermission)
            {
                return acceptNoSsid;
            }

            var phoneSsid = _networkAdapter.NetworkInfo?.Ssid;
            var productSsid = wirelessNetwork?.Ssid;

            // We expect that some platforms might not be able to extract Ssid from WiFi information,
            // therefore we are ignoring the SSID comparison in those cases.
            var isnetworkinfoSsidValid = !acceptNoSsid || !string.IsNullOrEmpty(phoneSsid);

            // With acceptNoSsid true and an empty phone SSID the comparison is skipped and the
            // result is true; otherwise the SSIDs must be equal, case-sensitively. Example:
            // acceptNoSsid false, phone SSID null, product "Home" gives false; a null product SSID
            // never matches.
            return !isnetworkinfoSsidValid || productSsid?.Equals(phoneSsid) == true;
        }

        private async Task<WiFiChangeResult> StartComparingWiFiAsync(WifiNetworkInfo initialPhoneConnectedWifiNetworkInfo)
        {
            return new WiFiChangeResult
            {
                WiFiChanged = await StartCheckingForBSSIDAsync(string.Empty, initialPhoneConnectedWifiNetworkInfo)
            };
        }

        private async Task<bool> StartCheckingForBSSIDAsync(string desiredWiFiSsid, WifiNetworkInfo initialPhoneConnectedWifiNetworkInfo)
        {
            var numberOfChecks = MaxTimesToWaitForWifiSSIDChanges;
            while (numberOfChecks > 0)
            {
                var wifiSsidChanged = CheckForBSSIDChange(initialPhoneConnectedWifiNetworkInfo);
                if (wifiSsidChanged)
                {
                    // numberOfChecks counts the checks remaining, so a change seen on the very
                    // first check is logged as 30.
                    var msg =
                        $"Wi-Fi change (from {initialPhoneConnectedWifiNetworkInfo.Ssid} to {_networkAdapter.NetworkInfo?.Ssid}) detected in {numberOfChecks} attempts after configuration";
                    if (desiredWiFiSsid != string.Empty)
                    {
                        msg += " Desired WiFi: " + desiredWiFiSsid;
                    }

                    _logger.Info(msg);
                    return wifiSsidChanged;
                }

                // The delay comes only after a failed check, so a change that is already present
                // is reported without waiting.
                await Task.Delay(WaitForWifiChangeMinimumDelay);
                numberOfChecks -= 1;
            }

            return false;
        }

        private bool CheckForBSSIDChange(WifiNetworkInfo initialPhoneConnectedWifiNetworkInfo)
        {
            var currentBSSID = _networkAdapter.NetworkInfo?.Bssid;
            var hasCurrentBssid = !string.IsNullOrWhiteSpace(currentBSSID);
            var isBssidDifferent = !Equals(currentBSSID, initialPhoneConnectedWifiNetworkInfo.Bssid);
            // A blank or missing current BSSID never counts as a change, even though it differs
            // from a non-blank initial one; e.g. initial "aa" and current null gives false.
            var checkIfBSSIDisNewer = hasCurrentBssid && isBssidDifferent;
            // The warning is logged on every failed check, so a full wait logs it up to 30 times.
            if (!checkIfBSSIDisNewer)
            {
                _logger.Warn("Did not detect Wi-Fi change after configuration");
            }

            return checkIfBSSIDisNewer;
        }
    }
}
