/*
 * Names a continuous sound adjustment: up (1), down (2) or none (3). Unknown (0) is the default
 * and differs from None, which is the value sent as "none".
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public enum Action
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        [JsonPropertyName("continuousUp")]
        [EnumMember(Value = "continuousUp")]
        ContinuousUp = 1,
        
        [JsonPropertyName("continuousDown")]
        [EnumMember(Value = "continuousDown")]
        ContinuousDown = 2,

        [JsonPropertyName("none")]
        [EnumMember(Value = "none")]
        None=3
    }

}
