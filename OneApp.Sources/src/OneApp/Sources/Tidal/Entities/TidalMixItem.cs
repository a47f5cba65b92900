using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

/// <summary>
/// An entry of a mix: a track (or video), Type saying which.
/// </summary>
public class TidalMixItem
{
    [JsonPropertyName("item")]
    public TidalTrack Item { get; set; }

    [JsonPropertyName("type")]
    public string Type { get; set; }
}
