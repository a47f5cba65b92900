/*
 * Exposes the compatible-device manager that judges scanned BLE devices.
 */
namespace OneApp.SharedPlatforms.Interfaces.Ble;

public interface ISupportedBleDevices
{
    ICompatibleDeviceManager AllSupportedDevices { get; }
}
