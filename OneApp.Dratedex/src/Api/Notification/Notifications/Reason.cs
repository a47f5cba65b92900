/*
 * Maps change reasons to addedOrChanged and removed. Unknown, value zero, carries no string
 * attribute, unlike the other two.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Notification.Notifications;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<Reason>))]
public enum Reason
{
    Unknown,

    [JsonPropertyName("addedOrChanged")]
    [EnumMember(Value = "addedOrChanged")]
    AddedOrChanged,

    [JsonPropertyName("removed")]
    [EnumMember(Value = "removed")]
    Removed
}
