using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

/// <summary>
/// The charts of one editorial section, one list per kind of item.
/// </summary>
public class DeezerEditorialCharts
{
    [JsonPropertyName("tracks")]
    public DeezerApiResponse<DeezerTrack> Tracks { get; set; }

    [JsonPropertyName("albums")]
    public DeezerApiResponse<DeezerAlbum> Albums { get; set; }

    [JsonPropertyName("artists")]
    public DeezerApiResponse<DeezerArtist> Artists { get; set; }

    [JsonPropertyName("playlists")]
    public DeezerApiResponse<DeezerPlaylist> Playlists { get; set; }
}
