using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class SoundModeChangedNotificationData
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("friendlyName")]
    public string? FriendlyName { get; set; }
}
