using System;
using System.Collections.Generic;
using OneApp.Cloud.DTO.Product;
using OneApp.Cloud.Models.DTO.Warranty;
using OneApp.Core.Models;

namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// One product of the account's device list (api/v1/devices). Serial and SerialNumber carry the
/// same value; DeviceTypeName is the product type's name.
/// </summary>
internal class AccountDeviceDto
{
    public string Serial { get; set; }

    public string SerialNumber { get; set; }

    public string JabberId { get; set; }

    public string ServiceName { get; set; }

    public int? CoapPort { get; set; }

    public int? HttpPort { get; set; }

    public string FriendlyName { get; set; }

    public string LocalIp { get; set; }

    public string DeviceType { get; set; }

    public string DeviceTypeName { get; set; }

    public string ItemNumber { get; set; }

    public string TypeNumber { get; set; }

    public string ProxyLinkType { get; set; }

    public string MacAddress { get; set; }

    public DateTime? LastUpdated { get; set; }

    public string SoftwareVersion { get; set; }

    public string PreviousSoftwareVersion { get; set; }

    public string BleUuid { get; set; }

    public Dictionary<string, string> ColorMap { get; set; }

    public DeviceRelationDto Relation { get; set; }

    public List<string> Tags { get; set; }

    public DeviceCloudConfigurationDto DeviceCloudConfiguration { get; set; }

    public ExtendedWarrantyStatusDto? ExtendedWarrantyStatus { get; set; }

    public BrandProtectionEnum? BrandProtection { get; set; }

    public bool IsReloved { get; set; }

    public List<LinkedProductDto> LinkedProducts { get; set; }
}
