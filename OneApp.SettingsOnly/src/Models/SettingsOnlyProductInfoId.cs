/*
 * Identifies items of product information known for settings-only devices, such as versions,
 * hardware identifiers and Wi-Fi settings.
 */
namespace OneApp.SettingsOnly.Models;

public enum SettingsOnlyProductInfoId
{
    HtmVersion,
    ImgVersion,
    BslVersion,
    CneVerserion,
    HwId,
    MacAddress,
    FixPin,
    SerialNumber,
    ItemNumber,
    TypeNumber,
    HostVersion,
    HwVersion,
    WifiLevel,
    WifiCountry,
    TypeId
}
