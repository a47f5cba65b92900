/* ------------ DO NOT EDIT! Auto-generated with NSwag ------------ */

using System.Runtime.Serialization;
using System.CodeDom.Compiler;

namespace OneApp.Zenith;

[GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
public enum ZenithNetworkStatusEnumValue {

    [EnumMember(Value = @"unknown")]
                Unknown = 0,

    [EnumMember(Value = @"inactive")]
                Inactive = 1,

    [EnumMember(Value = @"disconnected")]
                Disconnected = 2,

    [EnumMember(Value = @"associatingWithAP")]
                AssociatingWithAP = 3,

    [EnumMember(Value = @"acquiringIp")]
                AcquiringIp = 4,

    [EnumMember(Value = @"connected")]
                Connected = 5,
}

[GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
public enum ZenithPowerStateEnumValue {

    [EnumMember(Value = @"unknown")]
                Unknown = 0,

    [EnumMember(Value = @"on")]
                On = 1,

    [EnumMember(Value = @"standby")]
                Standby = 2,

    [EnumMember(Value = @"shallowSleep")]
                ShallowSleep = 3,

    [EnumMember(Value = @"deepSleep")]
                DeepSleep = 4,

    [EnumMember(Value = @"sleep")]
                Sleep = 5,
}

[GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
public enum ZenithSoftwareUpdateStateValue {

    [EnumMember(Value = @"idle")]
                Idle = 0,

    [EnumMember(Value = @"checking")]
                Checking = 1,

    [EnumMember(Value = @"updateCheckFailed")]
                UpdateCheckFailed = 2,

    [EnumMember(Value = @"noUpdatesAvailable")]
                NoUpdatesAvailable = 3,

    [EnumMember(Value = @"updateAvailable")]
                UpdateAvailable = 4,

    [EnumMember(Value = @"downloadingUpdate")]
                DownloadingUpdate = 5,

    [EnumMember(Value = @"updateDownloaded")]
                UpdateDownloaded = 6,

    [EnumMember(Value = @"downloadFailed")]
                DownloadFailed = 7,

    [EnumMember(Value = @"installingUpdate")]
                InstallingUpdate = 8,

    [EnumMember(Value = @"installationFailed")]
                InstallationFailed = 9,

    [EnumMember(Value = @"schedulerFailed")]
                SchedulerFailed = 10,

    [EnumMember(Value = @"rebooting")]
                Rebooting = 11,

    [EnumMember(Value = @"batteryLowFail")]
                BatteryLowFail = 12,
}

[GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
public enum ZenithWirelessNetworkConnectInformationEncryption {

    [EnumMember(Value = @"unknown")]
                Unknown = 0,

    [EnumMember(Value = @"none")]
                None = 1,

    [EnumMember(Value = @"wep")]
                Wep = 2,

    [EnumMember(Value = @"wpaPskTkip")]
                WpaPskTkip = 3,

    [EnumMember(Value = @"wpa2PskTkip")]
                Wpa2PskTkip = 4,

    [EnumMember(Value = @"wpa2PskCcmp")]
                Wpa2PskCcmp = 5,
}

[GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
public enum ZenithWirelessNetworkInformationEncryption {

    [EnumMember(Value = @"unknown")]
                Unknown = 0,

    [EnumMember(Value = @"none")]
                None = 1,

    [EnumMember(Value = @"wep")]
                Wep = 2,

    [EnumMember(Value = @"wpaPskTkip")]
                WpaPskTkip = 3,

    [EnumMember(Value = @"wpa2PskTkip")]
                Wpa2PskTkip = 4,

    [EnumMember(Value = @"wpa2PskCcmp")]
                Wpa2PskCcmp = 5,
}
