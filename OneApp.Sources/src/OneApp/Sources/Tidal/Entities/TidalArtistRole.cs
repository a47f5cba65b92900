using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

/// <summary>
/// A role an artist has (e.g. "Artist", "Producer").
/// </summary>
public class TidalArtistRole
{
    [JsonPropertyName("categoryId")]
    public int CategoryId { get; set; }

    [JsonPropertyName("category")]
    public string Category { get; set; }
}
