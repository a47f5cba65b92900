/*
 * Reads the device's network settings profile through the device API and maps it into the shared
 * NetworkSettings model. GetNetworkSettingsAsync runs the request, keeps the body only from a
 * successful response, and returns an empty NetworkSettings when no profile is obtained.
 * GetIpAddress picks the address of the active interface, and ConvertToNetworkInterfaceStatus
 * translates the wired and wireless status values.
 */
using OneApp.Dratedex.Api.Device;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Network;
using OneApp.Logging;
using System;
using System.Threading.Tasks;

namespace OneApp.Dratedex.Managers.Network
{
    public class DratedexNetworkSettingsManager : IProductNetworkManager
    {
        /// <summary>
        /// May be null, in which case GetNetworkSettingsAsync returns an empty NetworkSettings
        /// without calling anything.
        /// </summary>
        private readonly DeviceApi _deviceApi;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DratedexNetworkSettingsManager));

        public DratedexNetworkSettingsManager(DeviceApi deviceApi)
        {
            _deviceApi = deviceApi;
        }

        public async Task<NetworkSettings> GetNetworkSettingsAsync()
        {
            Api.Device.Profiles.Network.NetworkSettingsProfile? dratedexNetworkSettingsProfile = null;

            try
            {
                var request = _deviceApi?.GetNetworkSettingsProfile();

                if (request is null)
                {
                    return new NetworkSettings();
                }

                // retryCount is passed as zero to ExecuteAsync for this read.
                var response = await request.ExecuteAsync(retryCount: 0);

                // A response that is not successful leaves the profile null, so it falls through
                // to the fallback below.
                if (response.IsSuccessful)
                {
                    dratedexNetworkSettingsProfile = response.Body();
                }
            }
            catch(Exception ex)
            {
                // The exception is logged and swallowed, so callers get the empty fallback result
                // instead of an error.
                _logger.Info($"Failed to get network settings profile. Error message is {ex.Message}");
            }

            // Reached for a failed response, a caught exception, or a successful response whose
            // body is null.
            if (dratedexNetworkSettingsProfile == null)
            {
                _logger.Warn($"Unable to get network settings for product");
                return new NetworkSettings();
            }

            return new NetworkSettings()
            {
                EthernetStatus = ConvertToNetworkInterfaceStatus(dratedexNetworkSettingsProfile?.NetworkSettings?.Interfaces?.Wired?.Status),
                IpAddress = GetIpAddress(dratedexNetworkSettingsProfile?.NetworkSettings),
                WifiQuality = dratedexNetworkSettingsProfile?.NetworkSettings?.Interfaces?.Wireless?.ActiveNetWork?.Quality,
                WifiStatus = ConvertToNetworkInterfaceStatus(dratedexNetworkSettingsProfile?.NetworkSettings?.Interfaces?.Wireless?.Status),
                RssiLevel = dratedexNetworkSettingsProfile?.NetworkSettings?.Interfaces?.Wireless?.ActiveNetWork?.Rssi
            };           
        }

        /// <summary>
        /// With ActiveInterface Wired it returns the wired IPv4 address; a null setting or any
        /// other value gives an empty string, while missing nested parts give null.
        /// </summary>
        private string GetIpAddress(Api.Device.Profiles.Network.NetworkSettings setting) => setting?.ActiveInterface switch
        {
            Api.Device.Profiles.Network.NetworkInterface.ActiveInterface.Wired => setting.Interfaces?.Wired?.Ipv4?.Address,
            Api.Device.Profiles.Network.NetworkInterface.ActiveInterface.Wireless => setting.Interfaces?.Wireless?.ActiveNetWork?.Ipv4?.Address,
            _ => string.Empty
        };

        /// <summary>
        /// A null status or any value not listed maps to Absent.
        /// </summary>
        private NetworkInterfaceStatus ConvertToNetworkInterfaceStatus(Api.Device.Profiles.Network.NetworkStatusEnum? status) => status switch
        {
            Api.Device.Profiles.Network.NetworkStatusEnum.Inactive => NetworkInterfaceStatus.Inactive,
            Api.Device.Profiles.Network.NetworkStatusEnum.Connected => NetworkInterfaceStatus.Connected,
            Api.Device.Profiles.Network.NetworkStatusEnum.Disconnected => NetworkInterfaceStatus.Disconnected,
            _ => NetworkInterfaceStatus.Absent
        };
    }
}
