using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class RoomCompensationNotificationData
{
    /// <summary>
    /// The id of the room compensation the run produces.
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [JsonPropertyName("stateInfo")]
    public RoomCompensationStateInfo? StateInfo { get; set; }
}
