using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class NowPlayingStoredMusicNotificationData
{
    [JsonPropertyName("playQueueItemId")]
    public string? PlayQueueItemId { get; set; }

    [JsonPropertyName("trackId")]
    public string? TrackId { get; set; }

    [JsonPropertyName("name")]
    public string? Name { get; set; }

    /// <summary>
    /// Seconds.
    /// </summary>
    [JsonPropertyName("duration")]
    public int? Duration { get; set; }

    [JsonPropertyName("artist")]
    public string? Artist { get; set; }

    [JsonPropertyName("album")]
    public string? Album { get; set; }

    /// <summary>
    /// The content source's name, e.g. "deezer" or "dlna".
    /// </summary>
    [JsonPropertyName("originalSource")]
    public string? OriginalSource { get; set; }

    [JsonPropertyName("trackImage")]
    public ImageList? TrackImage { get; set; }

    [JsonPropertyName("albumImage")]
    public ImageList? AlbumImage { get; set; }

    [JsonPropertyName("artistImage")]
    public ImageList? ArtistImage { get; set; }

    [JsonPropertyName("error")]
    public NowPlayingError? Error { get; set; }

    public override string ToString()
    {
        return $"{PlayQueueItemId}: {Artist} - {Name}";
    }
}
