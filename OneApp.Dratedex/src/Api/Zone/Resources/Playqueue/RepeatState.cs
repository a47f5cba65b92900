/*
 * Holds the play queue repeat setting with explicit values. Unknown (0) is the default, while Off
 * (1) is the real state sent as "off", so an unset field never reads as Off.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public enum RepeatState
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        [JsonPropertyName("off")]
        [EnumMember(Value = "off")]
        Off = 1,

        [JsonPropertyName("repeatCurrentItem")]
        [EnumMember(Value = "repeatCurrentItem")]
        RepeatCurrentItem = 2,

        [JsonPropertyName("repeatAll")]
        [EnumMember(Value = "repeatAll")]
        RepeatAll = 3
    }
}
