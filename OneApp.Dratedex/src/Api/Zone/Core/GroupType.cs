/*
 * Maps group kinds to Pascal case strings that match the member names. Unknown is zero with no
 * string attribute. The Device string is the same text that Feature uses for its Device member.
 */
using System.Text.Json.Serialization;
using OneApp.Converters;
using System.Runtime.Serialization;

namespace OneApp.Dratedex.Api.Zone.Core;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<GroupType>))]
public enum GroupType
{
    Unknown = 0,

    [JsonPropertyName("Sound")]
    [EnumMember(Value = "Sound")]
    Sound,

    [JsonPropertyName("Device")]
    [EnumMember(Value = "Device")]
    Device,

    [JsonPropertyName("PlayQueue")]
    [EnumMember(Value = "PlayQueue")]
    PlayQueue,

    [JsonPropertyName("Stream")]
    [EnumMember(Value = "Stream")]
    Stream
}
