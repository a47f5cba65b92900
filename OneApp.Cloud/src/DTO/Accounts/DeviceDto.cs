using System.Collections.Generic;
using OneApp.Cloud.DTO.Product;
using OneApp.Cloud.Models.DTO.Warranty;

namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// A product as the app sends it when pairing or updating it (api/v1/devices/{serial}).
/// </summary>
internal class DeviceDto
{
    public string SerialNumber { get; set; }

    public string JabberId { get; set; }

    public string ServiceName { get; set; }

    public string FriendlyName { get; set; }

    public string MacAddress { get; set; }

    public string LocalIp { get; set; }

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

    public DeviceCloudConfigurationDto DeviceCloudConfiguration { get; set; }

    public ExtendedWarrantyStatusDto? ExtendedWarrantyStatus { get; set; }
}
