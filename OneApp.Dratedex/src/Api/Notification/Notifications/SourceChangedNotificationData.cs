using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Zone.Resources.Source;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class SourceChangedNotificationData
{
    [JsonPropertyName("primaryExperience")]
    public Experience? PrimaryExperience { get; set; }

    /// <summary>
    /// Products with the legacy source representation send the primary source as one
    /// colon-separated id string instead of an experience.
    /// </summary>
    [JsonPropertyName("primary")]
    public string? PrimmaryLegacy { get; set; }
}
