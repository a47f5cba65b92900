using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

/// <summary>
/// An editorial collection (a genre, mood, "rising" or "featured" page): its name, the path its
/// lists are fetched under and which kinds of lists it has.
/// </summary>
public class TidalCollection
{
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("path")]
    public string Path { get; set; }

    [JsonPropertyName("hasPlaylists")]
    public bool HasPlaylists { get; set; }

    [JsonPropertyName("hasArtists")]
    public bool HasArtists { get; set; }

    [JsonPropertyName("hasAlbums")]
    public bool HasAlbums { get; set; }

    [JsonPropertyName("hasTracks")]
    public bool HasTracks { get; set; }
}
