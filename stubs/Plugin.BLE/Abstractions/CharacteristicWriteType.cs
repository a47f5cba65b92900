// Stand-in for Plugin.BLE (not served): whether a write waits for the peripheral's answer.
namespace Plugin.BLE.Abstractions;

public enum CharacteristicWriteType
{
    Default,
    WithResponse,
    WithoutResponse
}
