/*
 * Names the sound a speaker plays, mostly localization noise variants numbered 2 to 6, each tied
 * to a wire string. Unknown (0) is the default and has no wire string, while None (1) is the real
 * value sent as "none", so an unset field and an explicit none can be told apart.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public enum SoundType
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        [JsonPropertyName("none")]
        [EnumMember(Value = "none")]
        None = 1,

        [JsonPropertyName("localizationNoise")]
        [EnumMember(Value = "localizationNoise")]
        LocalizationNoise = 2,

        [JsonPropertyName("localizationNoiseLp")]
        [EnumMember(Value = "localizationNoiseLp")]
        LocalizationNoiseLp = 3,

        [JsonPropertyName("localizationNoiseBp")]
        [EnumMember(Value = "localizationNoiseBp")]
        LocalizationNoiseBp = 4,

        [JsonPropertyName("localizationNoiseSpeakerType")]
        [EnumMember(Value = "localizationNoiseSpeakerType")]
        LocalizationNoiseSpeakerType = 5,

        [JsonPropertyName("localizationNoiseSpeakerRole")]
        [EnumMember(Value = "localizationNoiseSpeakerRole")]
        LocalizationNoiseSpeakerRole = 6

        
    }
}
