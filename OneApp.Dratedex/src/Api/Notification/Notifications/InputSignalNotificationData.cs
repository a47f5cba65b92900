using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class InputSignalNotificationData
{
    [JsonPropertyName("inputSignal")]
    public Zone.Resources.InputSignal.InputSignal? InputSignalInfo { get; set; }
}
