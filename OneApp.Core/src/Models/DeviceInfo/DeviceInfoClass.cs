/*
 * Describes a product's identity and hardware: names, MAC addresses, Wi-Fi country code,
 * production date, hardware revision, firmware versions, and type, item and serial numbers.
 */
using System;

namespace OneApp.Core.Models.DeviceInfo;

public class DeviceInfoClass
{
      
    /// <summary>
    /// Name and FriendlyNameIsEditable have setters and can change later; the remaining properties
    /// are init-only.
    /// </summary>
    public string Name { get; set; }
    public bool FriendlyNameIsEditable { get; set; }
    public string ProductName { get; init; }
    public string EthernetMacAddress { get; init; }
    public string WifiMacAddress { get; init; }
    public string WifiCountryCode { get; init; }
    public DateTime ProductDate { get; init; }
    public string HardwareRevision { get; init; }
    public string FepVersion { get; init; }
    public string TouchVersion { get; init; }
    public string TypeNumber { get; init; }
    public string ItemNumber { get; init; }
    public string SerialNumber { get; init; }
}
