/*
 * Maps keyboard kinds to lowercase strings. Unknown is zero, so an unset field reads Unknown,
 * which stays separate from None with its own string.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Notification.Notifications;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<KeyboardValue>))]
public enum KeyboardValue
{
    [JsonPropertyName("unknown")]
    [EnumMember(Value = "unknown")]
    Unknown,

    [JsonPropertyName("none")]
    [EnumMember(Value = "none")]
    None,

    [JsonPropertyName("standard")]
    [EnumMember(Value = "standard")]
    Standard,

    [JsonPropertyName("www")]
    [EnumMember(Value = "www")]
    Www,

    [JsonPropertyName("email")]
    [EnumMember(Value = "email")]
    Email,
}
