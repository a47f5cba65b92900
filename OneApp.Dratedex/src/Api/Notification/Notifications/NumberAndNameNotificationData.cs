using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class NumberAndNameNotificationData
{
    [JsonPropertyName("number")]
    public int Number { get; set; }

    [JsonPropertyName("name")]
    public string? Name { get; set; }
}
