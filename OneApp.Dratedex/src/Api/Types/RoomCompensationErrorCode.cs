/*
 * Maps room compensation failure codes to camelCase strings. Unknown is zero and has no string
 * attribute. Each member lists EnumMember before JsonPropertyName, and that order has no effect.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Types;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<RoomCompensationErrorCode>))]
public enum RoomCompensationErrorCode
{
    Unknown = 0,

    [EnumMember(Value = "backgroundNoise")]
    [JsonPropertyName("backgroundNoise")]
    BackgroundNoise,

    [EnumMember(Value = "noSoundFromMic")]
    [JsonPropertyName("noSoundFromMic")]
    NoSoundFromMic,

    [EnumMember(Value = "processError")]
    [JsonPropertyName("processError")]
    ProcessError
}
