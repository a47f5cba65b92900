using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class ListeningPresetChangedNotificationData
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
}
