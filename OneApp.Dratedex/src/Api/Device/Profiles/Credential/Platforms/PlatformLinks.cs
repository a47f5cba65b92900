using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Credential.Platforms;

public class PlatformLinks
{
    [JsonPropertyName("/relation/create")]
    public BnrLink<BnrAccount>? CreateLink { get; set; }
}
