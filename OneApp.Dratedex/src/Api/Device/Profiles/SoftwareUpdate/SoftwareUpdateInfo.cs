using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;

/// <summary>
/// The update state with the version on offer, the update mode and the release text. The wire
/// names are not in the code; they are derived from the member names.
/// </summary>
public class SoftwareUpdateInfo : IBnrObject
{
    [JsonPropertyName("state")]
    public StateInfo? State { get; set; }

    [JsonPropertyName("mode")]
    public ModeInfo? Mode { get; set; }

    [JsonPropertyName("releaseDescription")]
    public ReleaseDescription? ReleaseDescription { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        State?.BindBnrContext(protocolApi, path);
        Mode?.BindBnrContext(protocolApi, path);
    }

    public override string ToString() => $"State={State?.State}, Version={State?.UpdateInfo?.Version}, Mode={Mode?.Mode}";
}
