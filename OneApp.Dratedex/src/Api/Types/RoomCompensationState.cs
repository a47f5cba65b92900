/*
 * Maps room compensation progress states to lowercase strings. There is no Unknown member: Init is
 * zero, so an unset field reads Init. Failed sits between Measured and Complete, numbered 4, with
 * Complete at 5.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Types;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<RoomCompensationState>))]
public enum RoomCompensationState
{
    [JsonPropertyName("init")]
    [EnumMember(Value = "init")]
    Init,

    [JsonPropertyName("preparing")]
    [EnumMember(Value = "preparing")]
    Preparing,

    [JsonPropertyName("measuring")]
    [EnumMember(Value = "measuring")]
    Measuring,

    [JsonPropertyName("measured")]
    [EnumMember(Value = "measured")]
    Measured,

    [JsonPropertyName("failed")]
    [EnumMember(Value = "failed")]
    Failed,

    [JsonPropertyName("complete")]
    [EnumMember(Value = "complete")]
    Complete
}
