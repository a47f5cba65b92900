using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The volume range a volume notification reports.
/// </summary>
public class Range
{
    [JsonPropertyName("minimum")]
    public int Minimum { get; set; }

    [JsonPropertyName("maximum")]
    public int Maximum { get; set; }
}
