/*
 * Reads a device's advertisement records into a boolean result and reports whether the user has
 * enabled Bluetooth.
 */
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Interfaces.Ble;

public interface ICompatibleDeviceManager
{
    bool ReadAdvertisementRecords(IDevice device);

    bool IsBluetoothEnabledByUser { get; }
}
