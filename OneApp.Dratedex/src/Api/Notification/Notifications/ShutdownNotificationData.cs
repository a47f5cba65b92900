using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class ShutdownNotificationData
{
    /// <summary>
    /// E.g. "standby" or "rebootAfterUpdate".
    /// </summary>
    [JsonPropertyName("reason")]
    public string? Reason { get; set; }
}
