using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device.Profiles.Network.Service;

namespace OneApp.Dratedex.Api.Device.Profiles.Network;

/// <summary>
/// The product's network interfaces and the state of the services it reaches. The wire names are
/// not in the code; they are derived from the member names.
/// </summary>
public class NetworkSettingsProfile : BaseProfile
{
    [JsonPropertyName("networkSettings")]
    public NetworkSettings? NetworkSettings { get; set; }

    [JsonPropertyName("networkStatus")]
    public NetworkStatus? NetworkStatus { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        NetworkSettings?.BindBnrContext(protocolApi, path);
    }
}
