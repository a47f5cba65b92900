/*
 * Names the directions a speaker can radiate toward. Only Front is numbered and the rest follow
 * it, so LeftSide is 2 and RightBack is 5, and inserting a member shifts every later value. Unkown
 * (0) is the default and has no wire string.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public enum RadiationDirection
    {
        //PLEASE DO NOT USE, NOT IN API

        Unkown = 0,

        //Resource values

        [JsonPropertyName("front")]
        [EnumMember(Value = "front")]
        Front = 1,

        [JsonPropertyName("leftSide")]
        [EnumMember(Value = "leftSide")]
        LeftSide,
        
        [JsonPropertyName("rightSide")]
        [EnumMember(Value = "rightSide")]
        RightSide,

        [JsonPropertyName("leftBack")]
        [EnumMember(Value = "leftBack")]
        LeftBack,

        [JsonPropertyName("rightBack")]
        [EnumMember(Value = "rightBack")]
        RightBack
    }
}
