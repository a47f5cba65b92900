/*
 * Plain property bags describing a device: identity, network endpoints, software versions, tags,
 * cloud configuration and warranty status. RegisteredDeviceInfo carries every DeviceInfo field and
 * adds a brand protection value and an error code. Every property is settable and has no initial
 * value, so reference types stay null until filled.
 */
using System.Collections.Generic;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Warrenty;

namespace OneApp.Core.Models.Product.Device;

public class DeviceInfo
{
    public string SerialNumber { get; set; }

    public string JabberId { get; set; }

    public string ServiceName { get; set; }

    public string FriendlyName { get; set; }

    public string MacAddress { get; set; }

    public string LocalIp { get; set; }

    /// <summary>
    /// The port is nullable, so a missing HTTP or CoAP port stays distinct from port zero.
    /// </summary>
    public int? HttpPort { get; set; }

    public int? CoapPort { get; set; }

    public string BleUuid { get; set; }

    public Dictionary<string, string> ColorMap { get; set; }

    public string TypeNumber { get; set; }

    public string ItemNumber { get; set; }

    public string ProxyLinkType { get; set; }

    public string SoftwareVersion { get; set; }

    public string PreviousSoftwareVersion { get; set; }

    public List<string> Tags { get; set; }

    public DeviceCloudConfiguration DeviceCloudConfiguration { get; set; }

    public ExtendedWarrantyStatus? ExtendedWarrantyStatus { get; set; }

    public bool IsReloved { get; set; }
}

public class RegisteredDeviceInfo : DeviceInfo
{
    public BrandProtectionEnum? BrandProtection { get; set; }

    public string ErrorCode { get; set; }
}
