using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

public class DeezerTrack
{
    [JsonPropertyName("id")]
    public long? Id { get; set; }

    [JsonPropertyName("title")]
    public string Title { get; set; }

    [JsonPropertyName("link")]
    public string Link { get; set; }

    /// <summary>
    /// Length in seconds.
    /// </summary>
    [JsonPropertyName("duration")]
    public int? Duration { get; set; }

    [JsonPropertyName("readable")]
    public bool? Readable { get; set; }

    [JsonPropertyName("explicit_lyrics")]
    public bool ExplicitLyrics { get; set; }

    /// <summary>
    /// A playable stand-in offered when this track is not readable.
    /// </summary>
    [JsonPropertyName("alternative")]
    public DeezerTrack AlternativeTrack { get; set; }

    [JsonPropertyName("time_add")]
    public long TimeAdded { get; set; }

    [JsonPropertyName("album")]
    public DeezerAlbum Album { get; set; }

    [JsonPropertyName("artist")]
    public DeezerArtist Artist { get; set; }
}
