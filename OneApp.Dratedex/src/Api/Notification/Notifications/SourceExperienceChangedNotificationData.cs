using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Zone.Resources.Source;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class SourceExperienceChangedNotificationData
{
    [JsonPropertyName("primaryExperience")]
    public Experience? PrimaryExperience { get; set; }
}
