/*
 * Supplies device identity for a Mozart product by reading device information through
 * MozartInfoApi and mapping it into a DeviceInfoClass. Renames are sent to the device, and an
 * accepted name is mirrored into the shared ProductInfo so DeviceName reflects it. Production
 * timestamps that fail normal parsing are reported through the messenger hub and then parsed again
 * more loosely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALDALIA.Mobile.Utilities.Messaging.Analytics;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Mozart.Api.Info;
using OneApp.Utilities;

namespace OneApp.Mozart.Managers.Info;

internal class MozartDeviceInfoManager : IProductDeviceInfoManager, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartDeviceInfoManager));

    private readonly MozartInfoApi _infoApi;
    private readonly ProductInfo _productInfo;
    private readonly ITinyMessengerHub _tinyMessengerHub;

    public MozartDeviceInfoManager(MozartInfoApi infoApi, ProductInfo productInfo, ITinyMessengerHub tinyMessengerHub)
    {
        _infoApi = infoApi;
        _productInfo = productInfo;
        _tinyMessengerHub = tinyMessengerHub;
    }

    public string DeviceName => _productInfo?.FriendlyName;

    public async Task<bool> SetFriendlyNameAsync(string newFriendlyName)
    {
        var response = await _infoApi.SetFriendlyName(newFriendlyName);

        if (response.IsSuccessful)
        {
            // The local ProductInfo changes only after the device accepts the name, so a rejected
            // rename leaves DeviceName as it was.
            if (_productInfo is not null)
            {
                _productInfo.FriendlyName = newFriendlyName;
                _productInfo?.RegisterForSynchronization();
            }
        }

        return response.IsSuccessful;
    }

    public async Task<DeviceInfoClass> GetDeviceInfoAsync()
    {
        var getDeviceInfoResponse = await _infoApi.GetDeviceInfo();

        if (getDeviceInfoResponse.IsSuccessful)
        {
            var deviceInfo = getDeviceInfoResponse.Result;
            var macAddresses = deviceInfo.Production.MacAddresses.MacAddresses;
            var productionTimeStamp = SanitizeProductionTimeStamp(deviceInfo);

            // Each MAC address is the first entry whose name contains the given text, ignoring
            // case, and is null when none matches. The name is editable only when the HomeApp flag
            // is false. The product name replacement is case-sensitive, so other casings pass
            // through unchanged.
            return new DeviceInfoClass
            {
                FriendlyNameIsEditable = !deviceInfo.Apple.HomeApp,
                Name = deviceInfo.Name?.FriendlyName,
                EthernetMacAddress = macAddresses.FirstOrDefault(x => x.Name.Contains("ethernet", StringComparison.InvariantCultureIgnoreCase))?.Mac,
                WifiMacAddress = macAddresses.FirstOrDefault(x => x.Name.Contains("wlansta", StringComparison.InvariantCultureIgnoreCase))?.Mac,
                WifiCountryCode = deviceInfo.Production.WifiCountryCode,
                HardwareRevision = deviceInfo.Production.HardwareRevision,
                ProductDate = productionTimeStamp,
                ProductName = deviceInfo.Production.ProductDefaultName.Replace("ZaldeLio", "Zaldelio"),
                FepVersion = deviceInfo.Fep.Version,
                TouchVersion = deviceInfo.Touch.Version,
                TypeNumber = deviceInfo.Production.TypeNumber,
                SerialNumber = deviceInfo.Production.SerialNumber
            };
        }

        // On failure the error is logged and an empty DeviceInfoClass is returned rather than
        // null.
        _logger.Error($"Unable to get device info from product {getDeviceInfoResponse.ResponseError}");
        return new DeviceInfoClass();
    }

    public Task<List<DevicePeripheralInfo>> GetDevicePeripheralsAsync()
    {
        // Peripherals and modules are not served by this manager. Both delegate to
        // DebugTask.ShouldNotBeCalledAsync, the module variant with an empty list as its value.
        return DebugTask.ShouldNotBeCalledAsync<List<DevicePeripheralInfo>>();
    }

    public Task<List<OneApp.Core.Models.Product.Info.ModuleInfo>> GetModulesInfoAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<OneApp.Core.Models.Product.Info.ModuleInfo>());
    }

    public void Dispose()
    {
        // intentionally left empty
    }

    private DateTime SanitizeProductionTimeStamp(MozartProductInformation deviceInfo)
    {
        // Stays at DateTime.MinValue only if both parses below fail.
        var adjustedTimeStamp = new DateTime();
        try
        {
            // DateTime.Parse uses the current culture; a string ending in Z is read as UTC and
            // converted to local time.
            adjustedTimeStamp = DateTime.Parse(deviceInfo.Production.ProductionTimestamp);
        }
        catch
        {
            // Any parse exception first publishes an analytics message with the raw timestamp,
            // then the fallback is tried.
            _tinyMessengerHub.Publish(MozartWrongProductionTimeStampAnalyticsMessage.RegisterWrongMozartTimeStamp(_productInfo, deviceInfo.Production.ProductionTimestamp));

            //Need to do this conversion since we're not sure that the time stamp string received can be parsed to UTC. Specially since it might not end with Z
            if (DateTime.TryParse(deviceInfo.Production.ProductionTimestamp.TrimEnd('Z', 'z'), out var fallbackTimeStamp))
            {
                // With the trailing Z or z stripped, the parsed value has no zone, so it is marked
                // UTC without shifting its clock value.
                adjustedTimeStamp = DateTime.SpecifyKind(fallbackTimeStamp, DateTimeKind.Utc);
            }
        }
        return adjustedTimeStamp;
    }
}
