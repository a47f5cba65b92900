using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Types;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class SoftwareUpdateStateNotificationData
{
    [JsonPropertyName("state")]
    public SoftwareUpdateState? State { get; set; }

    /// <summary>
    /// Percent done of the current download or installation.
    /// </summary>
    [JsonPropertyName("progress")]
    public int? Progress { get; set; }

    [JsonPropertyName("error")]
    public Error? Error { get; set; }
}
