using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume
{
    /// <summary>
    /// The numbers rise with sensitivity, from Low 0 to High 2, so comparing values orders them. An
    /// unset field reads as Low.
    /// </summary>
    public enum SpeakerSensitivityType
    {
        /// <summary>
        /// The rear speakers are set to run with low sensitivity due to the low volume level.
        /// </summary>
        [JsonPropertyName("low")]
        [EnumMember(Value = "low")]
        Low = 0,
        
        /// <summary>
        /// The rear speakers are set to run with medium sensitivity due to the medium volume level.
        /// </summary>
        [JsonPropertyName("medium")]
        [EnumMember(Value = "medium")]
        Medium = 1,
        
        /// <summary>
        /// The rear speakers are set to run with high sensitivity due to the high volume level.
        /// </summary>
        [JsonPropertyName("high")]
        [EnumMember(Value = "high")]
        High = 2,
    }
}
