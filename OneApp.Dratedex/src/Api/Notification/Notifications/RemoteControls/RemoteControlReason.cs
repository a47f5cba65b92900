/*
 * Lists remote-control change reasons with fixed numbers 0 to 4 and no per-member string
 * attributes.
 */
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Notification.Notifications.RemoteControls;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<RemoteControlReason>))]
public enum RemoteControlReason
{
    Unknown = 0,
    Paired = 1,
    DeviceNameChanged = 2,
    ConnectionStateChanged = 3,
    Deleted = 4
}
