using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Interfaces.Ble;

/// <summary>
/// The app's own operations on the Bluetooth LE adapter that Plugin.BLE leaves to the platform.
/// </summary>
public interface IRalvinexBleAdapter
{
    /// <summary>
    /// Ends the link to the device; the result tells whether the disconnection ran without failing.
    /// </summary>
    Task<bool> DisconnectAsync(IDevice device);
}
