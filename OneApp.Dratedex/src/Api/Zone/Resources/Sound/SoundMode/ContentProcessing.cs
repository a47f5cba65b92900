/*
 * Content processing level: off (0), low (1) or high (2). There is no Unknown member, so
 * default(ContentProcessing) is Off.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode
{
    public enum ContentProcessing
    {
        [JsonPropertyName("off")]
        [EnumMember(Value = "off")]
        Off = 0,

        [JsonPropertyName("low")]
        [EnumMember(Value = "low")]
        Low = 1,

        [JsonPropertyName("high")]
        [EnumMember(Value = "high")]
        High = 2
    }
    

}
