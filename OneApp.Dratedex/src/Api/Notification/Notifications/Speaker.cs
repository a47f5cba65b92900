using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The speaker part of a volume notification.
/// </summary>
public class Speaker
{
    [JsonPropertyName("level")]
    public int Level { get; set; }

    [JsonPropertyName("muted")]
    public bool Muted { get; set; }

    [JsonPropertyName("range")]
    public Range? Range { get; set; }
}
