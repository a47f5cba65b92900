using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class NowPlayingLegacyNotificationData
{
    [JsonPropertyName("trackNumber")]
    public string? TrackNumber { get; set; }
}
