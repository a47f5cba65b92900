using OneApp.Logging;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;
namespace OneApp.Managers;

/// <summary>
/// Sends Wake-on-LAN packets and limits repeats to the same MAC address.
/// </summary>
public class WakeOnLanManager : IWakeOnLanManager
{
    private static readonly TimeSpan _wakeOnLanTransmissionInterval = TimeSpan.FromSeconds(5);

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("WakeOnLanManager");

    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<IWakeOnLanService> _wakeOnLanService;
    /// <summary>
    /// Last send time per MAC address, used to throttle repeats; entries are never removed.
    /// </summary>
    private readonly Dictionary<string, DateTime> _wakeOnLanTransmissionTimeMap = [];

    public WakeOnLanManager(Lazy<INotificationManager> notificationManager, Lazy<IWakeOnLanService> wakeOnLanService)
    {
        _notificationManager = notificationManager;
        _wakeOnLanService = wakeOnLanService;
    }

    private INotificationManager NotificationManager => _notificationManager.Value;
    private IWakeOnLanService WakeOnLanService => _wakeOnLanService.Value;

    public async Task WakeUpProductAsync(IProduct product)
    {
        var capabilities = product.ProductType?.Capabilities;
        // Returns when either the product info is missing or the capability is not confirmed,
        // so only a product with info and the capability continues.
        if (product.ProductInfo is null || capabilities?.BnrCapabilities.SupportsWakeOnLan != true)
        {
            return;
        }

        var wolInfo = new WakeOnLanInfo(product.ProductInfo!);
        string? macAddress = wolInfo.PhysicalAddress;
        if (string.IsNullOrEmpty(macAddress) || !ShouldSendWolPacket(macAddress))
        {
            return;
        }

        NotificationManager.ShowNotification(new NotificationMessage(
                                                 string.Format(FeatureResources.HomsolleDexWakingUp, product.FriendlyName)));

        // The time is recorded before sending, so a second tap within five seconds is dropped even
        // while this send is still in progress.
        _wakeOnLanTransmissionTimeMap[macAddress] = DateTime.Now;

        _logger.Info($"Sending WakeOnLan packet to Mac:{macAddress} and IpAddress:{wolInfo.IpAddress} for product {product}");

        // A false result shows an error notification; the throttle entry stays in place either
        // way.
        var isSendWolResult = await WakeOnLanService.SendMagicPacketAsync(macAddress, wolInfo.IpAddress, burstCount: 3);

        if (!isSendWolResult)
        {
            NotificationManager.ShowNotification(new NotificationMessage(
                                                     string.Format(FeatureResources.HomsolleDexWakingUpFailed, product.FriendlyName), NotificationType.Error));
        }
    }

    /// <summary>
    /// Sending a WakeOnLan for a second time within _wakeOnLanTransmissionInterval could lead to a blocking
    /// state of the network interface, if done on Android.
    /// This can lead to a ~100 connection exceptions within 30 seconds.
    /// This could happen if the user spams their very visible Wake Up button.
    /// </summary>
    private bool ShouldSendWolPacket(string physicalAddress)
    {
        if (string.IsNullOrEmpty(physicalAddress))
        {
            return false;
        }

        // For example, a packet sent at 12:00:00 blocks another for the same MAC until just after
        // 12:00:05.
        return !_wakeOnLanTransmissionTimeMap.ContainsKey(physicalAddress) ||
               _wakeOnLanTransmissionTimeMap[physicalAddress] + _wakeOnLanTransmissionInterval < DateTime.Now;
    }
}
