/*
 * Fetches a Zenith product's wireless status through ZenithNetworkApi and translates it into the
 * app's NetworkSettings, mapping the device status enum onto NetworkInterfaceStatus. A failed
 * request is logged and yields a default NetworkSettings.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Network;
using OneApp.Logging;
using OneApp.Zenith.Api.Network;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Zenith.Managers.Network;

public class ZenithNetworkManager : IProductNetworkManager
{
    private ZenithNetworkApi _networkApi;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ZenithNetworkManager));

    public ZenithNetworkManager(ZenithNetworkApi networkApi)
    {
        _networkApi = networkApi;
    }

    public async Task<NetworkSettings> GetNetworkSettingsAsync()
    {
        var responseContent = await _networkApi.GetNetworkStatus();
        if (responseContent.IsSuccessful)
        {
            var networkStatus = responseContent.Result;
            // Only the wireless interface is read, and Quality is turned into a string. A null
            // status yields null fields and the status Unknown.
            return new NetworkSettings()
            {
                IpAddress = networkStatus?.Wireless.IpInfo.IpAddress,
                WifiQuality = networkStatus?.Wireless.NetworkInfo.Quality.ToString(),
                WifiStatus = ConvertToNetworkInterfaceStatus(networkStatus?.Wireless.Status.Value),
                RssiLevel = networkStatus?.Wireless.NetworkInfo.RssiLevel,
            };

        }

        _logger.Error($"Unable to get network status from product {responseContent.ResponseError}");
        // A new object is returned instead of null, so callers get empty settings on failure.
        return new NetworkSettings();

    }

    /// <summary>
    /// Null, or any value outside the four known members, falls through to Unknown, so unexpected
    /// device values never throw here.
    /// </summary>
    private NetworkInterfaceStatus ConvertToNetworkInterfaceStatus(ZenithNetworkStatusEnumValue? value) => value switch
    {
        ZenithNetworkStatusEnumValue.Unknown => NetworkInterfaceStatus.Unknown,
        ZenithNetworkStatusEnumValue.Inactive => NetworkInterfaceStatus.Inactive,
        ZenithNetworkStatusEnumValue.Connected => NetworkInterfaceStatus.Connected,
        ZenithNetworkStatusEnumValue.Disconnected => NetworkInterfaceStatus.Disconnected,
        _ => NetworkInterfaceStatus.Unknown,
    };
}
