/*
 * Lists how an input's channels are processed, each member tied to its wire string in both
 * serializer attributes. Unknown (0) is the default value, while None (2) is the real value sent
 * as "none", so the two are not the same.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.InputSignal
{
    public enum InputChannelProcessing
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values
        
        [JsonPropertyName("trueImage")]
        [EnumMember(Value = "trueImage")]
        TrueImage = 1,

        [JsonPropertyName("none")]
        [EnumMember(Value = "none")]
        None = 2,

        [JsonPropertyName("downmix")]
        [EnumMember(Value = "downmix")]
        Downmix = 3,

        [JsonPropertyName("dolbySurroundUpmix")]
        [EnumMember(Value = "dolbySurroundUpmix")]
        DolbySurroundUpmix = 4

    }
    
        
}
