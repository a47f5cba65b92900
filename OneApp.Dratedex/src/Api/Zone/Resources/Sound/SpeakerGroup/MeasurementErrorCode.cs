/*
 * Names why a speaker group measurement failed, each value tied to one wire string. There is no
 * Unknown member and BackgroundNoise is 0, so an unset code reads as BackgroundNoise rather than
 * as UnspecifiedError (6).
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup
{
    public enum MeasurementErrorCode
    {
        [JsonPropertyName("backgroundNoise")]
        [EnumMember(Value = "backgroundNoise")]
        BackgroundNoise = 0,

        [JsonPropertyName("noSoundFromMic")]
        [EnumMember(Value = "noSoundFromMic")]
        NoSoundFromMic = 1,

        [JsonPropertyName("noHighFrequency")]
        [EnumMember(Value = "noHighFrequency")]
        NoHighFrequency = 2,

        [JsonPropertyName("movingMic")]
        [EnumMember(Value = "movingMic")]
        MovingMic = 3,

        [JsonPropertyName("faultyDriver")]
        [EnumMember(Value = "faultyDriver")]
        FaultyDriver = 4,

        [JsonPropertyName("noSlaveAttached")]
        [EnumMember(Value = "noSlaveAttached")]
        NoSlaveAttached = 5,

        [JsonPropertyName("unspecifiedError")]
        [EnumMember(Value = "unspecifiedError")]
        UnspecifiedError = 6
    }
}
