/*
 * Names the sound directivity setting, narrow (1), medium (2) or omni (3), each tied to a wire
 * string. The default value is the member Unkown (0), which has no wire string.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public enum Directivity
    {
        //PLEASE DO NOT USE, NOT IN API

        Unkown = 0,

        //Resource values

        [JsonPropertyName("narrow")]
        [EnumMember(Value = "narrow")]
        Narrow = 1,
        
        [JsonPropertyName("medium")]
        [EnumMember(Value = "medium")]
        Medium = 2,

        [JsonPropertyName("omni")]
        [EnumMember(Value = "omni")]
        Omni=3
    }
    
        
}
