using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class VolumeNotificationData
{
    [JsonPropertyName("speaker")]
    public Speaker? Speaker { get; set; }

    [JsonPropertyName("headphone")]
    public Headphone? Headphone { get; set; }
}
