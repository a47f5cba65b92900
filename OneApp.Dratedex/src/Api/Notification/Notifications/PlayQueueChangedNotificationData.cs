using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class PlayQueueChangedNotificationData
{
    [JsonPropertyName("playQueueId")]
    public string? PlayQueueId { get; set; }

    [JsonPropertyName("revision")]
    public int? Revision { get; set; }
}
