// Stand-in for Plugin.BLE (not served): the state of the phone's Bluetooth radio.
namespace Plugin.BLE.Abstractions.Contracts;

public enum BluetoothState
{
    Unavailable,
    Off,
    On
}
