// Stand-in for Plugin.BLE (not served): the link state of a peripheral.
namespace Plugin.BLE.Abstractions;

public enum DeviceState
{
    Disconnected,
    Connecting,
    Connected
}
