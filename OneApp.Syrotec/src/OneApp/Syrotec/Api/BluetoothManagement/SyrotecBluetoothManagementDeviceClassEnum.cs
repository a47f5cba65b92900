/*
 * Categories for a managed Bluetooth device's class, with Na as the zero default.
 */
namespace OneApp.Syrotec.Api.BluetoothManagement;

public enum SyrotecBluetoothManagementDeviceClassEnum
{
    Na,
    Misc,
    Computer,
    Phone,
    LanNetwork,
    AudioVideo,
    Peripheral,
    Imagining,
    Wearable,
    Toy,
    Health,
    Uncategorized
}
