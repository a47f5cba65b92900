// Stand-in for Plugin.BLE (not served): advertisement field types, numbered as the Bluetooth
// assigned numbers give them.
namespace Plugin.BLE.Abstractions;

public enum AdvertisementRecordType
{
    ShortLocalName = 0x08,
    CompleteLocalName = 0x09,
    ServiceData = 0x16,
    ManufacturerSpecificData = 0xFF
}
