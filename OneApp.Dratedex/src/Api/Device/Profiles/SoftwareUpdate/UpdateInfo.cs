using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;

/// <summary>
/// The software version on offer.
/// </summary>
public class UpdateInfo
{
    [JsonPropertyName("version")]
    public string? Version { get; set; }
}
