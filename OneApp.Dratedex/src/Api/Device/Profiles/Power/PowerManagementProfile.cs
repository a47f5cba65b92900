using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Power;

/// <summary>
/// The power management profile: standby state and proximity sensor.
/// </summary>
public class PowerManagementProfile : BaseProfile
{
    [JsonPropertyName("powerManagement")]
    public PowerManagementInfo? PowerManagementInfo { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        PowerManagementInfo?.BindBnrContext(protocolApi, path);
    }
}
