using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using Plugin.BLE.Abstractions.Contracts;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Ble;

/// <summary>
/// Disconnects a Plugin.BLE device in the way of the platform: the platform first checks that the
/// device is one of its own, then performs its own disconnection. The result tells whether the
/// disconnection ran without failing.
/// </summary>
public abstract class BaseBleDisconnector : IBleDisconnector
{
    protected BaseBleDisconnector(string loggerName)
    {
        Logger = LoggerFactory.CreateLogger(loggerName);
    }

    protected ILogger Logger { get; }

    public async Task<bool> DisconnectAsync(IDevice device)
    {
        if (!ValidateDevice(device))
        {
            return false;
        }

        try
        {
            Logger.Info($"Disconnecting {device.Name}");
            await PerformPlatformSpecificDisconnectionAsync(device);
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error(ex, $"Failed to disconnect {device.Name}");
            return false;
        }
    }

    protected abstract bool ValidateDevice(IDevice device);

    protected abstract Task PerformPlatformSpecificDisconnectionAsync(IDevice device);
}
