using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    /// <summary>
    /// Off is 1, not 0, so an unset field reads as Unknown rather than Off.
    /// </summary>
    public enum RandomState
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        [JsonPropertyName("off")]
        [EnumMember(Value = "off")]
        Off = 1,

        [JsonPropertyName("random")]
        [EnumMember(Value = "random")]
        Random = 2
    }
}
