using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class NowPlayingNetRadioNotificationData
{
    [JsonPropertyName("playQueueItemId")]
    public string? PlayQueueItemId { get; set; }

    [JsonPropertyName("stationId")]
    public string? StationId { get; set; }

    [JsonPropertyName("name")]
    public string? Name { get; set; }

    [JsonPropertyName("liveDescription")]
    public string? LiveDescription { get; set; }

    [JsonPropertyName("image")]
    public ImageList? Image { get; set; }
}
