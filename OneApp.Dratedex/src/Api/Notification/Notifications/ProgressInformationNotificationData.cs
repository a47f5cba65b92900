using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Zone.Resources.Source;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class ProgressInformationNotificationData
{
    [JsonPropertyName("playQueueItemId")]
    public string? PlayQueueItemId { get; set; }

    [JsonPropertyName("state")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public State State { get; set; }

    /// <summary>
    /// Seconds into the item.
    /// </summary>
    [JsonPropertyName("position")]
    public int Position { get; set; }

    [JsonPropertyName("seekSupported")]
    public bool SeekSupported { get; set; }
}
