using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Device.Profiles.RemoteControl;

namespace OneApp.Dratedex.Api.Notification.Notifications.RemoteControls;

public class RemoteControlNotificationData
{
    [JsonPropertyName("reason")]
    public RemoteControlReason Reason { get; set; }

    [JsonPropertyName("remoteControl")]
    public PairedRemoteControl? RemoteControl { get; set; }
}
