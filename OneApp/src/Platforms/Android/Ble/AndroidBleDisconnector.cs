using OneApp.SharedPlatforms.Ble;
using Plugin.BLE.Abstractions.Contracts;
using System.Threading.Tasks;
using Plugin.BLE.Android;
using Device = Plugin.BLE.Android.Device;

namespace OneApp.Platforms.Android.Ble;

/// <summary>
/// Android-specific BLE disconnector that provides additional cleanup
/// for Android devices and ensures proper GATT resource deallocation.
/// </summary>
public class AndroidBleDisconnector : BaseBleDisconnector
{
    public AndroidBleDisconnector() : base("AndroidBleDisconnector")
    {
    }

    /// <summary>
    /// The cast in the disconnect step relies on this check rejecting anything that is not a
    /// Plugin.BLE Android device.
    /// </summary>
    protected override bool ValidateDevice(IDevice device)
    {
        if (device is not Device)
        {
            Logger.Warn($"Cannot disconnect {device?.Name}. Device is not an Android BLE device.");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns an already completed task; the raw disconnect call is synchronous and nothing here
    /// is awaited.
    /// </summary>
    protected override Task PerformPlatformSpecificDisconnectionAsync(IDevice device)
    {
        if (device == null)
        {
            return Task.CompletedTask;
        }

        // Call the raw disconnect to immediately trigger OnDeviceDisconnected
        // This is normally done automatically by the native callback and is used by the library.
        // However, in our case it's not guaranteed to happen quickly enough, so we need to call it manually.
        ((Device)device).Disconnect();

        return Task.CompletedTask;
    }
}
