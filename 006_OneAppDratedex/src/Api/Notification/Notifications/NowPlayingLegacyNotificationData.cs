using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class NowPlayingLegacyNotificationData
{
    [JsonPropertyName("trackNumber")]
    public int? TrackNumber { get; set; }
}
