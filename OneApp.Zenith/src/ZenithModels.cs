using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace OneApp.Zenith;

// The JSON models of the product's REST API that ZenithRestApi sends and receives.

public class ZenithProductInformation
{
    [JsonProperty("name")]
    public ZenithProductName Name { get; set; }

    [JsonProperty("production")]
    public ZenithProductionInformation Production { get; set; }
}

public class ZenithProductName
{
    [JsonProperty("friendlyName")]
    public string FriendlyName { get; set; }
}

public class ZenithProductionInformation
{
    [JsonProperty("hardwareRevision")]
    public string HardwareRevision { get; set; }

    [JsonProperty("productDefaultName")]
    public string ProductDefaultName { get; set; }

    [JsonProperty("typeNumber")]
    public string TypeNumber { get; set; }

    [JsonProperty("itemNumber")]
    public string ItemNumber { get; set; }

    [JsonProperty("serialNumber")]
    public string SerialNumber { get; set; }
}

public class ZenithProductFriendlyName
{
    [JsonProperty("friendlyName")]
    public string FriendlyName { get; set; }
}

public class ZenithNetworkStatus
{
    [JsonProperty("wireless")]
    public ZenithWirelessNetworkStatus Wireless { get; set; }
}

public class ZenithWirelessNetworkStatus
{
    [JsonProperty("status")]
    public ZenithNetworkStatusEnum Status { get; set; }

    [JsonProperty("ipInfo")]
    public ZenithIpInfo IpInfo { get; set; }

    [JsonProperty("networkInfo")]
    public ZenithWirelessNetworkInformation NetworkInfo { get; set; }
}

public class ZenithNetworkStatusEnum
{
    [JsonProperty("value")]
    public ZenithNetworkStatusEnumValue Value { get; set; }
}

public class ZenithIpInfo
{
    [JsonProperty("ipAddress")]
    public string IpAddress { get; set; }
}

public class ZenithWirelessNetworkInformation
{
    [JsonProperty("quality")]
    public int? Quality { get; set; }

    [JsonProperty("rssiLevel")]
    public int? RssiLevel { get; set; }
}

public enum ZenithMediaDeviceApiType
{
    [EnumMember(Value = @"zenithAPI")]
    ZenithAPI = 0,

    [EnumMember(Value = @"epsAPI")]
    EpsAPI = 1,
}

public class ZenithMediaDevice
{
    [JsonProperty("apiType")]
    public ZenithMediaDeviceApiType ApiType { get; set; }

    [JsonProperty("friendlyName")]
    public string FriendlyName { get; set; }

    [JsonProperty("hostname")]
    public string Hostname { get; set; }
}

public class ZenithMediaDeviceList : List<ZenithMediaDevice>
{
}

public class ZenithDiagnosticsBatteryValues
{
    [JsonProperty("batteryLevelPercent")]
    public int? BatteryLevelPercent { get; set; }

    [JsonProperty("isCharging")]
    public bool? IsCharging { get; set; }
}

public class ZenithSoftwareUpdateStatus
{
    [JsonProperty("softwareVersion")]
    public string SoftwareVersion { get; set; }

    [JsonProperty("availableUpdate")]
    public string AvailableUpdate { get; set; }

    [JsonProperty("state")]
    public ZenithSoftwareUpdateState State { get; set; }
}

public class ZenithSoftwareUpdateState
{
    [JsonProperty("value")]
    public ZenithSoftwareUpdateStateValue Value { get; set; }
}

public class ZenithSoftwareUpdateSettings
{
    [JsonProperty("automaticUpdate")]
    public bool? AutomaticUpdate { get; set; }
}

public enum ZenithSwupdatecommand
{
    [EnumMember(Value = @"check")]
    Check = 0,

    [EnumMember(Value = @"downloadInstall")]
    DownloadInstall = 1,
}
