using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;

/// <summary>
/// The release text of the version on offer.
/// </summary>
public class ReleaseDescription
{
    [JsonPropertyName("longDescription")]
    public string? LongDescription { get; set; }
}
