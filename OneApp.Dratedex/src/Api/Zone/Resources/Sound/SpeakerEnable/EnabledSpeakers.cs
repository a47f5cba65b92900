/*
 * Which speakers are enabled: front (0), both (1) or rear (2). There is no Unknown member, so an
 * unset value reads as Front.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable
{
    public enum EnabledSpeakers
    {
        [JsonPropertyName("front")]
        [EnumMember(Value = "front")]
        Front = 0,
        
        [JsonPropertyName("both")]
        [EnumMember(Value = "both")]
        Both = 1,
        
        [JsonPropertyName("rear")]
        [EnumMember(Value = "rear")]
        Rear = 2,
    }
}
