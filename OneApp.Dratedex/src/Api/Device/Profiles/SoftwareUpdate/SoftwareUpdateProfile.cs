using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;

public class SoftwareUpdateProfile : BaseProfile
{
    [JsonPropertyName("softwareUpdate")]
    public SoftwareUpdateInfo? SoftwareUpdate { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        SoftwareUpdate?.BindBnrContext(protocolApi, path);
    }
}
