using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device.Profiles.Credential.Platforms;

namespace OneApp.Dratedex.Api.Device.Profiles.Credential;

/// <summary>
/// The accounts the product holds per music or cloud service. The wire names are not in the code;
/// they are derived from the member names.
/// </summary>
public class CredentialProfile : BaseProfile
{
    [JsonPropertyName("deezer")]
    public Deezer? Deezer { get; set; }

    [JsonPropertyName("tuneIn")]
    public TuneIn? TuneIn { get; set; }

    [JsonPropertyName("ralvinexCloud")]
    public RalvinexCloud? RalvinexCloud { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Deezer?.BindBnrContext(protocolApi, path);
        TuneIn?.BindBnrContext(protocolApi, path);
        RalvinexCloud?.BindBnrContext(protocolApi, path);
    }
}
