using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.NetworkInterface;

public class WirelessInterfaceLinks
{
    [JsonPropertyName("/relation/networks")]
    public BnrLink<Networks>? NetworksLink { get; set; }

    [JsonPropertyName("/relation/modify")]
    public BnrLink<NetworkSettingsProfile>? ModifyLink { get; set; }
}
