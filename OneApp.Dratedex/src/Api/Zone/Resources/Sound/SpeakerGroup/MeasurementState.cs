/*
 * Speaker group measurement states: init (0), measuring (1), measured (2), complete (3) and failed
 * (4). Init is 0, so default(MeasurementState) is Init, and Measured and Complete are separate
 * values.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup
{
    public enum MeasurementState
    {
        [JsonPropertyName("init")]
        [EnumMember(Value = "init")]
        Init = 0,

        [JsonPropertyName("measuring")]
        [EnumMember(Value = "measuring")]
        Measuring = 1,

        [JsonPropertyName("measured")]
        [EnumMember(Value = "measured")]
        Measured = 2,

        [JsonPropertyName("complete")]
        [EnumMember(Value = "complete")]
        Complete = 3,

        [JsonPropertyName("failed")]
        [EnumMember(Value = "failed")]
        Failed = 4
    }
}
