// Stand-in for Plugin.BLE (not served): what a characteristic allows, as the GATT property bits.
namespace Plugin.BLE.Abstractions;

[Flags]
public enum CharacteristicPropertyType
{
    Read = 0x02,
    WriteWithoutResponse = 0x04,
    Write = 0x08,
    Notify = 0x10,
    Indicate = 0x20
}
