using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Region;

public class RegionalSettingsProfile : BaseProfile
{
    [JsonPropertyName("regionalSettings")]
    public RegionalSettingsInfo? RegionalSettingsInfo { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        RegionalSettingsInfo?.BindBnrContext(protocolApi, path);
    }
}
