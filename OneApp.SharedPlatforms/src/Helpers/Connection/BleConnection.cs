using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Helpers.Connection;

/// <summary>
/// One open Bluetooth LE link, known by the device's UUID.
/// </summary>
public class BleConnection
{
    public BleConnection(IDevice device)
    {
        Device = device;
        Uuid = device.Id.ToString();
    }

    public IDevice Device { get; }

    public string Uuid { get; }
}
