using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Types;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class RoomCompensationStateInfo
{
    [JsonPropertyName("state")]
    public RoomCompensationState? State { get; set; }

    [JsonPropertyName("error")]
    public RoomCompensationError? Error { get; set; }
}
