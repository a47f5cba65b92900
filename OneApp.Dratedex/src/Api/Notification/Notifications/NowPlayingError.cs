/*
 * Maps now-playing error kinds to camelCase strings, with two attributes per member.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Notification.Notifications;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<NowPlayingError>))]
public enum NowPlayingError
{
    /// <summary>
    /// Unknown is zero and maps to unknown, while UnknownError below maps to unknownError. They are
    /// separate values, so a check for one does not match the other.
    /// </summary>
    [JsonPropertyName("unknown")]
    [EnumMember(Value = "unknown")]
    Unknown,

    [JsonPropertyName("streamNotSupported")]
    [EnumMember(Value = "streamNotSupported")]
    StreamNotSupported,

    [JsonPropertyName("streamNotAvailable")]
    [EnumMember(Value = "streamNotAvailable")]
    StreamNotAvailable,

    [JsonPropertyName("bufferError")]
    [EnumMember(Value = "bufferError")]
    BufferError,

    [JsonPropertyName("permissionDenied")]
    [EnumMember(Value = "permissionDenied")]
    PermissionDenied,

    [JsonPropertyName("quotaReached")]
    [EnumMember(Value = "quotaReached")]
    QuotaReached,

    [JsonPropertyName("playTokenLost")]
    [EnumMember(Value = "playTokenLost")]
    PlayTokenLost,

    [JsonPropertyName("unknownError")]
    [EnumMember(Value = "unknownError")]
    UnknownError,

    /// <summary>
    /// This is the last member, value 8 by implicit numbering from Unknown at 0.
    /// </summary>
    [JsonPropertyName("regionalRestriction")]
    [EnumMember(Value = "regionalRestriction")]
    RegionalRestriction
}
