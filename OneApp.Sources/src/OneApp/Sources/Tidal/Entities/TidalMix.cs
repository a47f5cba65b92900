using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

/// <summary>
/// A mix of the user's (a generated list of tracks), its artists and its pictures.
/// </summary>
public class TidalMix
{
    [JsonPropertyName("id")]
    public string Id { get; set; }

    [JsonPropertyName("title")]
    public string Title { get; set; }

    [JsonPropertyName("mixType")]
    public string Type { get; set; }

    [JsonPropertyName("mixNumber")]
    public int? MixNumber { get; set; }

    [JsonPropertyName("artists")]
    public List<TidalArtist> Artists { get; set; } = new();

    [JsonPropertyName("images")]
    public TidalMixImages MixImages { get; set; }
}
