using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

/// <summary>
/// The quality tags of a track or album (e.g. "LOSSLESS", "HIRES_LOSSLESS", "DOLBY_ATMOS").
/// </summary>
public class TidalMediaMetadata
{
    [JsonPropertyName("tags")]
    public List<string> Tags { get; set; } = new();
}
