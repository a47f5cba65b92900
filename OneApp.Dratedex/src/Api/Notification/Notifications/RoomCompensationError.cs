using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Types;

namespace OneApp.Dratedex.Api.Notification.Notifications;

public class RoomCompensationError
{
    [JsonPropertyName("code")]
    public RoomCompensationErrorCode Code { get; set; }

    [JsonPropertyName("text")]
    public string? Text { get; set; }

    public override string ToString()
    {
        return $"Code: {Code}, Message: {Text}";
    }
}
