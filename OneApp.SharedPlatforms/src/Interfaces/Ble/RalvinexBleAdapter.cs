using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Interfaces.Ble;

/// <summary>
/// Disconnects through the platform's disconnector.
/// </summary>
public class RalvinexBleAdapter : IRalvinexBleAdapter
{
    private readonly IBleDisconnector _bleDisconnector;

    public RalvinexBleAdapter(IBleDisconnector bleDisconnector)
    {
        _bleDisconnector = bleDisconnector;
    }

    public Task<bool> DisconnectAsync(IDevice device) => _bleDisconnector.DisconnectAsync(device);
}
