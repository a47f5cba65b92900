/*
 * Reads the product's network status through the network API and turns it into the app-wide
 * NetworkSettings model: an IP address, a connection state for ethernet and for Wi-Fi, a localized
 * Wi-Fi quality label and an optional RSSI level. GetNetworkSettingsAsync makes one status call
 * per invocation. On success it passes the parsed status through small private mappers, each of
 * which reads either the active interface or the wireless quality. On a failed call it logs the
 * response error and returns an empty NetworkSettings, so callers get an object with default
 * values rather than null.
 */
using System.Threading.Tasks;
using OneApp.Logging;
using OneApp.Mozart.Api.Info;
using OneApp.Core.Models.Product.Network;
using OneApp.Mozart.Client;
using OneApp.Core.Interfaces.Product;
using OneApp.Strings;

namespace OneApp.Mozart.Managers.Setup
{
    internal class MozartNetworkManager : IProductNetworkManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartNetworkManager));
        private MozartNetworkApi _networkApi;

        public MozartNetworkManager(MozartNetworkApi networkApi)
        {
            _networkApi = networkApi;
        }

        public async Task<NetworkSettings> GetNetworkSettingsAsync()
        {
            // Nothing is cached, so each call reaches the product again.
            var response = await _networkApi.GetNetworkStatus();
            if (response.IsSuccessful)
            {
                var networkSettings = response.Result;
                // EthernetStatus and WifiStatus both come from the same ActiveInterface value, so
                // at most one of them reports Connected. The Wi-Fi quality and RSSI are read from
                // the wireless block whichever interface is active, and RSSI stays null when the
                // product sends none.
                return new NetworkSettings
                {
                    IpAddress = GetIpAddress(networkSettings),
                    EthernetStatus = ConvertNetworkInterfaceToConnectionState(networkSettings.ActiveInterface, true),
                    WifiQuality = ConvertQualityToString(networkSettings.Wireless.NetworkInfo.Quality),
                    WifiStatus = ConvertNetworkInterfaceToConnectionState(networkSettings.ActiveInterface, false),
                    RssiLevel = networkSettings.Wireless.NetworkInfo.Rssi?.Level,
                };
            }

            _logger.Error($"Unable to get network status from product {response.ResponseError}");
            return new NetworkSettings();
        }

        /// <summary>
        /// Takes the IP from the block of whichever interface is active. For any other interface
        /// value, or a null status, it returns the localized unknown label instead of an address,
        /// so the result is display text.
        /// </summary>
        private string GetIpAddress(MozartNetworkStatus status)
        {
            switch (status?.ActiveInterface)
            {
                case MozartNetworkStatusActiveInterface.Wired:
                    return status?.Wired.IpInfo.IpAddress;
                case MozartNetworkStatusActiveInterface.Wireless:
                    return status?.Wireless.IpInfo.IpAddress;
                default:
                    return FeatureResources.UnknownLabel;
            }
        }

        private NetworkInterfaceStatus ConvertToNetworkInterfaceStatus(MozartNetworkStatusEnumValue value)
        {
            switch (value)
            {
                case MozartNetworkStatusEnumValue.Unknown:
                    return NetworkInterfaceStatus.Unknown;
                case MozartNetworkStatusEnumValue.Disconnected:
                    return NetworkInterfaceStatus.Available;
                case MozartNetworkStatusEnumValue.Connected:
                    return NetworkInterfaceStatus.Connected;
                case MozartNetworkStatusEnumValue.Inactive:
                    return NetworkInterfaceStatus.Inactive;
                default:
                    return NetworkInterfaceStatus.Unknown;
            }
        }

        /// <summary>
        /// Maps the five wireless quality grades to localized labels. None and any unlisted value
        /// both give the unknown label, and Average is shown with the general "normal" text.
        /// </summary>
        private string ConvertQualityToString(MozartWirelessNetworkInformationQuality quality)
        {
            switch (quality)
            {
                case MozartWirelessNetworkInformationQuality.None:
                    return FeatureResources.ProductInfoQualityUnknown;
                case MozartWirelessNetworkInformationQuality.Weak:
                    return FeatureResources.ProductInfoQualityPoor;
                case MozartWirelessNetworkInformationQuality.Average:
                    return FeatureResources.GeneralNormal;
                case MozartWirelessNetworkInformationQuality.Good:
                    return FeatureResources.ProductInfoQualityGood;
                case MozartWirelessNetworkInformationQuality.Excellent:
                    return FeatureResources.ProductInfoQualityExcellent;
                default:
                    return FeatureResources.ProductInfoQualityUnknown;
            }
        }

        /// <summary>
        /// Reports Connected only when the active interface matches the one asked about. With
        /// isEthernet true, Wired gives Connected and Wireless gives Available; with false it is
        /// the reverse. Any other active value gives Available for both.
        /// </summary>
        private NetworkInterfaceStatus ConvertNetworkInterfaceToConnectionState(MozartNetworkStatusActiveInterface activeInterface, bool isEthernet)
        {
            switch (activeInterface)
            {
                case MozartNetworkStatusActiveInterface.Wired when isEthernet:
                case MozartNetworkStatusActiveInterface.Wireless when !isEthernet:
                    return NetworkInterfaceStatus.Connected;
                default:
                    return NetworkInterfaceStatus.Available;
            }
        }
    }
}
