using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

public class TidalArtist
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    /// <summary>
    /// Image id, turned into image addresses by TidalImageUrlRetriever.
    /// </summary>
    [JsonPropertyName("picture")]
    public string Picture { get; set; }

    [JsonPropertyName("artistRoles")]
    public List<TidalArtistRole> ArtistRoles { get; set; } = new();
}
