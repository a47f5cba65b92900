using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

public class DeezerAlbum
{
    [JsonPropertyName("id")]
    public long Id { get; set; }

    [JsonPropertyName("title")]
    public string Title { get; set; }

    [JsonPropertyName("artist")]
    public DeezerArtist Artist { get; set; }

    [JsonPropertyName("tracklist")]
    public string Tracklist { get; set; }

    [JsonPropertyName("release_date")]
    public string ReleaseDate { get; set; }

    [JsonPropertyName("time_add")]
    public long TimeAdded { get; set; }

    [JsonPropertyName("available")]
    public bool? Available { get; set; }

    [JsonPropertyName("tracks")]
    public DeezerApiResponse<DeezerTrack> Tracks { get; set; }

    [JsonPropertyName("cover_small")]
    public string CoverSmall { get; set; }

    [JsonPropertyName("cover_medium")]
    public string CoverMedium { get; set; }

    [JsonPropertyName("cover_big")]
    public string CoverBig { get; set; }

    [JsonPropertyName("cover_xl")]
    public string CoverXl { get; set; }
}
